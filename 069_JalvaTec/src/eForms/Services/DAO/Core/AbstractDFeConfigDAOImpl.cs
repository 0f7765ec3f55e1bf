/*
 * Stores and reads per-CNPJ, per-document-kind DFe consultation settings in the TBDFECONFIG table.
 * Every method builds SQL with a {0} placeholder, replaces it with the provider's parameter
 * prefix, binds named parameters and runs the statement through DataBaseHelper on the inherited
 * dbConnection and dbTransaction, so all calls share the caller's transaction. CNPJ lookups split
 * the CNPJ string with HelperXml.GetParamsCNPJAlfa and match three columns (base, order, check
 * digit) instead of the stored text. Enum and bool fields are written as integers through
 * GetHashCode, and rows are turned back into DFeConfigVO objects by FillDFeConfig.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;

using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Holds no state of its own; connection, transaction and provider come from AbstractDAOImpl,
    /// so they must be ready before any method here is called.
    /// </summary>
    public abstract class AbstractDFeConfigDAOImpl : AbstractDAOImpl, IDFeConfigDAO
    {
        /// <summary>
        /// Returns true when at least one row has the same split CNPJ and the given document kind.
        /// </summary>
        public bool DFeConfigExists(string cnpj, DFeDocumentKindEnum DocumentKind)
        {
            // If a CNPJ part cannot be parsed it is bound as DBNull, and an SQL equality against
            // NULL matches no row, so the count comes back 0.
            CNPJCPFAlfanumerico cnpjDto = HelperXml.GetParamsCNPJAlfa(cnpj);
            string query = "SELECT COUNT(*) FROM TBDFECONFIG WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND KIND = {0}KIND";
            // The prefix has to be filled in before execution so the {0}NAME tokens become real
            // parameter markers that match the names added below.
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("CNPJBASE", cnpjDto.CnpjBase.HasValue ? (object)cnpjDto.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjDto.CnpjOrdem.HasValue ? (object)cnpjDto.CnpjOrdem.Value : DBNull.Value);
            // The check digit is converted to Int32 before binding, unlike base and order, which
            // are bound as they come.
            parameters.Add("CNPJDV", cnpjDto.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjDto.CnpjDv.Value) : DBNull.Value);
            // For an int-backed enum, GetHashCode returns its numeric value, which is what the
            // KIND column stores and compares.
            parameters.Add("KIND", DocumentKind.GetHashCode());

            var result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // COUNT(*) comes back as a provider-specific numeric type; Convert.ToInt32 normalises
            // it before the comparison.
            return Convert.ToInt32(result) > 0;
        }

        /// <summary>
        /// Inserts a new row from the given object and then writes the generated key back into
        /// dfeConfig.Id, so the caller's object can be used for later ID-based updates.
        /// </summary>
        public void AddDFeConfig(DFeConfigVO dfeConfig)
        {
            try
            {
                // The raw CNPJ string is kept for CNPJSTR, while its split parts fill the three
                // key columns used by all CNPJ lookups.
                string cnpj = dfeConfig.Cnpj;
                CNPJCPFAlfanumerico cnpjDto = HelperXml.GetParamsCNPJAlfa(cnpj);
                string sql = @"INSERT INTO TBDFECONFIG (KIND, CERTIFICATE, NSU, LASTCONSULTATION, STARTTYPE, STARTDATE, DFEINSTANCEID, UF, INTEGRATEMANIFESTATIONRETURN, LASTRETURNXML, ADVANCECONSULT, STORERETURNS, ACTIVE,
                                                      CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV) 
                          VALUES ({0}KIND, {0}CERTIFICATE, {0}NSU, {0}LASTCONSULTATION, {0}STARTTYPE, {0}STARTDATE, {0}DFEINSTANCEID, {0}UF, {0}INTEGRATEMANIFESTATIONRETURN, {0}LASTRETURNXML, {0}ADVANCECONSULT, {0}STORERETURNS, {0}ACTIVE,
                                  {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";

                DataBaseParameters dataParameters = new DataBaseParameters();
                dataParameters.Add("KIND", dfeConfig.DocumentKind.GetHashCode());
                dataParameters.Add("CERTIFICATE", dfeConfig.Certificate);
                dataParameters.Add("NSU", dfeConfig.NSU);
                // DateTime.MinValue marks "no date" and is stored as NULL; FillDFeConfig turns
                // NULL back into MinValue, so the round trip keeps the marker.
                dataParameters.Add("LASTCONSULTATION", dfeConfig.LastConsultation == DateTime.MinValue ? DBNull.Value : (object)dfeConfig.LastConsultation);
                dataParameters.Add("STARTTYPE", dfeConfig.ConsultKind.GetHashCode());
                dataParameters.Add("STARTDATE", dfeConfig.StartConsultDate == DateTime.MinValue ? DBNull.Value : (object)dfeConfig.StartConsultDate);
                dataParameters.Add("DFEINSTANCEID", dfeConfig.DFeInstanceId);
                dataParameters.Add("UF", dfeConfig.UF);
                // Bool GetHashCode gives 1 for true and 0 for false, so the flag columns hold 0/1
                // and the ADVANCECONSULT = 1 filter elsewhere matches true.
                dataParameters.Add("INTEGRATEMANIFESTATIONRETURN", dfeConfig.IntegrateManifestationResult.GetHashCode());
                dataParameters.Add("LASTRETURNXML", dfeConfig.LastReturnXml);
                dataParameters.Add("ADVANCECONSULT", dfeConfig.AdvanceConsult.GetHashCode());
                dataParameters.Add("STORERETURNS", dfeConfig.StoreReturns.GetHashCode());
                dataParameters.Add("ACTIVE", dfeConfig.Active.GetHashCode());
                // Stored exactly as passed, unlike UpdateDFeConfig, which stores the parser's
                // CnpjStr or NULL.
                dataParameters.Add("CNPJSTR", cnpj);
                dataParameters.Add("CNPJBASE", cnpjDto.CnpjBase.HasValue ? (object)cnpjDto.CnpjBase.Value : DBNull.Value);
                dataParameters.Add("CNPJORDEM", cnpjDto.CnpjOrdem.HasValue ? (object)cnpjDto.CnpjOrdem.Value : DBNull.Value);
                dataParameters.Add("CNPJDV", cnpjDto.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjDto.CnpjDv.Value) : DBNull.Value);

                sql = string.Format(sql, dbProvider.DBParameterPrefix());

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, dataParameters, false);

                // Runs on the same connection and transaction as the insert so the provider can
                // read the key just created; the id is only set if the insert did not throw.
                dfeConfig.Id = dbProvider.GetIdentity("TBDFECONFIG", dbConnection, dbTransaction);
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns every row of one DFe instance; an empty list, never null, when there are none.
        /// </summary>
        public List<DFeConfigVO> GetDFeConfigsFromDFeInstance(long dfeInstanceId, bool searchAll = false)
        {
            var sql = "SELECT * FROM TBDFECONFIG WHERE DFEINSTANCEID = {0}DFEINSTANCEID";

            // Inactive rows are filtered out only in a central environment and only when searchAll
            // is false; otherwise active and inactive rows are both returned.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !searchAll)
                sql += " AND ACTIVE = 1";
            
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters dataParameters = new DataBaseParameters(dbProvider);
            dataParameters.Add("DFEINSTANCEID", dfeInstanceId);

            DataSet dSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dataParameters);
            List<DFeConfigVO> result = new List<DFeConfigVO>();

            // Checking table and row counts keeps an empty result from reaching the loop and
            // yields the empty list.
            if(dSet.Tables.Count > 0 && dSet.Tables[0].Rows.Count > 0)
            {
                foreach(DataRow row in dSet.Tables[0].Rows)
                {
                    result.Add(FillDFeConfig(row));
                }
            }

            return result;
        }

        /// <summary>
        /// Returns all configurations whose advance-consult flag is stored as 1, across every CNPJ,
        /// kind and instance, with no ACTIVE filter.
        /// </summary>
        public List<DFeConfigVO> GetAdvanceConsultDFeConfigs()
        {
            var sql = @"SELECT ID, CNPJSTR, KIND, CERTIFICATE, NSU, LASTCONSULTATION, STARTTYPE, STARTDATE, DFEINSTANCEID, UF, INTEGRATEMANIFESTATIONRETURN, LASTRETURNXML, ADVANCECONSULT, STORERETURNS, ACTIVE 
                           FROM TBDFECONFIG 
                           WHERE ADVANCECONSULT = {0}ADVANCECONSULT";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters dataParameters = new DataBaseParameters(dbProvider);
            // 1 is the value a true AdvanceConsult is written as by the insert and update methods.
            dataParameters.Add("ADVANCECONSULT", 1);

            DataSet dSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dataParameters);
            List<DFeConfigVO> result = new List<DFeConfigVO>();

            if (dSet.Tables.Count > 0 && dSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in dSet.Tables[0].Rows)
                {
                    result.Add(FillDFeConfig(row));
                }
            }

            return result;
        }

        /// <summary>
        /// Maps one row into a new DFeConfigVO; the row must contain every column read here, which
        /// the explicit column lists and SELECT * all provide.
        /// </summary>
        private DFeConfigVO FillDFeConfig (DataRow row)
        {
            var result = new DFeConfigVO();

            // Convert.ToInt64 and Convert.ToInt32 throw on DBNull, so ID, NSU, KIND, STARTTYPE and
            // UF must be non-null for a row to load.
            result.Id = Convert.ToInt64(row["ID"]);
            result.Cnpj = Convert.ToString(row["CNPJSTR"]);
            result.DocumentKind = (DFeDocumentKindEnum)Convert.ToInt32(row["KIND"]);
            // Convert.ToString returns an empty string for DBNull, so a NULL certificate or return
            // XML arrives as "" rather than null.
            result.Certificate = Convert.ToString(row["CERTIFICATE"]);
            result.NSU = Convert.ToInt64(row["NSU"]);
            // NULL dates come back as DateTime.MinValue, the same marker the writers turn into
            // NULL.
            result.LastConsultation = row["LASTCONSULTATION"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["LASTCONSULTATION"]);
            result.ConsultKind = (DFeConsultKindEnum)Convert.ToInt32(row["STARTTYPE"]);
            result.StartConsultDate = row["STARTDATE"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["STARTDATE"]);
            // A missing instance id becomes -1 so callers get a plain long rather than a nullable.
            result.DFeInstanceId = row["DFEINSTANCEID"] == DBNull.Value ? -1 : Convert.ToInt64(row["DFEINSTANCEID"]);
            // The 0/1 integers written through GetHashCode convert back here: any non-zero value
            // gives true.
            result.IntegrateManifestationResult = Convert.ToBoolean(row["INTEGRATEMANIFESTATIONRETURN"]);
            result.UF = Convert.ToInt32(row["UF"]);
            result.LastReturnXml = Convert.ToString(row["LASTRETURNXML"]);
            result.AdvanceConsult = Convert.ToBoolean(row["ADVANCECONSULT"]);
            result.StoreReturns = Convert.ToBoolean(row["STORERETURNS"]);
            result.Active = Convert.ToBoolean(row["ACTIVE"]);

            return result;
        }

        /// <summary>
        /// Lists the stored CNPJ strings of every row with the given document kind, in the order
        /// the database returns them and without removing repeats.
        /// </summary>
        public List<String> GetAllCnpjsByProduct(DFeDocumentKindEnum dfeKind)
        {
            var sql = "SELECT CNPJSTR FROM TBDFECONFIG WHERE KIND = {0}KIND";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters dataParameters = new DataBaseParameters(dbProvider);
            dataParameters.Add("KIND", dfeKind.GetHashCode());

            DataSet dSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dataParameters);
            List<String> result = new List<String>();

            if (dSet.Tables.Count > 0 && dSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in dSet.Tables[0].Rows)
                {
                    result.Add(Convert.ToString(row["CNPJSTR"]));
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes every row matching the split CNPJ and kind; if nothing matches, the statement
        /// simply affects no rows.
        /// </summary>
        public void RemoveDFeConfig(string cnpj, DFeDocumentKindEnum product)
        {
            CNPJCPFAlfanumerico cnpjDto = HelperXml.GetParamsCNPJAlfa(cnpj);
            var sql = @"DELETE FROM TBDFECONFIG WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND KIND = {0}KIND";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters dataParameters = new DataBaseParameters(dbProvider);
            dataParameters.Add("CNPJBASE", cnpjDto.CnpjBase.HasValue ? (object)cnpjDto.CnpjBase.Value : DBNull.Value);
            dataParameters.Add("CNPJORDEM", cnpjDto.CnpjOrdem.HasValue ? (object)cnpjDto.CnpjOrdem.Value : DBNull.Value);
            dataParameters.Add("CNPJDV", cnpjDto.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjDto.CnpjDv.Value) : DBNull.Value);
            dataParameters.Add("KIND", product.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, dataParameters, false);
        }

        /// <summary>
        /// Overwrites every column, key columns included, of the row whose ID equals dfeConfig.Id;
        /// an Id that matches no row changes nothing and raises no error.
        /// </summary>
        public void UpdateDFeConfig(DFeConfigVO dfeConfig)
        {
            string cnpj = dfeConfig.Cnpj;
            CNPJCPFAlfanumerico cnpjDto = HelperXml.GetParamsCNPJAlfa(cnpj);
            var sql = @"UPDATE TBDFECONFIG SET KIND = {0}KIND, CERTIFICATE = {0}CERTIFICATE, NSU = {0}NSU, LASTCONSULTATION = {0}LASTCONSULTATION, 
                            STARTTYPE = {0}STARTTYPE, STARTDATE = {0}STARTDATE, DFEINSTANCEID = {0}DFEINSTANCEID,  UF = {0}UF, INTEGRATEMANIFESTATIONRETURN = {0}INTEGRATEMANIFESTATIONRETURN, 
                            LASTRETURNXML = {0}LASTRETURNXML, ADVANCECONSULT = {0}ADVANCECONSULT,  STORERETURNS = {0}STORERETURNS, ACTIVE = {0}ACTIVE,
                            CNPJSTR = {0}CNPJSTR, CNPJBASE = {0}CNPJBASE, CNPJORDEM = {0}CNPJORDEM, CNPJDV = {0}CNPJDV
                            WHERE ID = {0}ID";

            DataBaseParameters dataParameters = new DataBaseParameters();
            dataParameters.Add("KIND", dfeConfig.DocumentKind.GetHashCode());
            dataParameters.Add("CERTIFICATE", dfeConfig.Certificate);
            dataParameters.Add("NSU", dfeConfig.NSU);
            dataParameters.Add("LASTCONSULTATION", dfeConfig.LastConsultation == DateTime.MinValue ? DBNull.Value : (object)dfeConfig.LastConsultation);
            dataParameters.Add("STARTTYPE", dfeConfig.ConsultKind.GetHashCode());
            dataParameters.Add("STARTDATE", dfeConfig.StartConsultDate == DateTime.MinValue ? DBNull.Value : (object)dfeConfig.StartConsultDate);
            dataParameters.Add("DFEINSTANCEID", dfeConfig.DFeInstanceId);
            dataParameters.Add("UF", dfeConfig.UF);
            dataParameters.Add("INTEGRATEMANIFESTATIONRETURN", dfeConfig.IntegrateManifestationResult.GetHashCode());
            dataParameters.Add("LASTRETURNXML", dfeConfig.LastReturnXml);
            dataParameters.Add("ADVANCECONSULT", dfeConfig.AdvanceConsult.GetHashCode());
            dataParameters.Add("STORERETURNS", dfeConfig.StoreReturns.GetHashCode());
            dataParameters.Add("ACTIVE", dfeConfig.Active.GetHashCode());
            // Unlike the insert, CNPJSTR here takes the parser's normalised CnpjStr and becomes
            // NULL when that is blank.
            dataParameters.Add("CNPJSTR", string.IsNullOrWhiteSpace(cnpjDto?.CnpjStr) ? (object)DBNull.Value : cnpjDto.CnpjStr);
            dataParameters.Add("CNPJBASE", cnpjDto.CnpjBase.HasValue ? (object)cnpjDto.CnpjBase.Value : DBNull.Value);
            dataParameters.Add("CNPJORDEM", cnpjDto.CnpjOrdem.HasValue ? (object)cnpjDto.CnpjOrdem.Value : DBNull.Value);
            dataParameters.Add("CNPJDV", cnpjDto.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjDto.CnpjDv.Value) : DBNull.Value);
            // ID is the only WHERE condition, so the object must come from a read or from
            // AddDFeConfig for its Id to point at the intended row.
            dataParameters.Add("ID", dfeConfig.Id);

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, dataParameters, false);
        }

        /// <summary>
        /// Sets the same certificate and UF on the rows of one kind that match any of the given
        /// CNPJs, in a single statement.
        /// </summary>
        public void UpdateCertificateNameAndUfByCnpj(List<string> cnpjs, string certificate, DFeDocumentKindEnum product, short uf)
        {
            // Without this return an empty list would produce "AND ()", which is not valid SQL.
            if (cnpjs == null || cnpjs.Count == 0)
                return;

            // {1} receives the OR-joined CNPJ groups; the surrounding parentheses keep the OR
            // groups under the KIND condition instead of letting a single group match rows of
            // other kinds.
            var sql = "UPDATE TBDFECONFIG SET CERTIFICATE = {0}CERTIFICATE, UF = {0}UF WHERE KIND = {0}KIND AND ({1})";
            List<string> whereClauses = new List<string>();

            DataBaseParameters dataParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dataParameters.Add("CERTIFICATE", certificate);
            dataParameters.Add("UF", uf);
            dataParameters.Add("KIND", product.GetHashCode());

            // Each CNPJ gets parameter names with its index as suffix (CNPJBASE0, CNPJORDEM0,
            // CNPJDV0, then CNPJBASE1 and so on), so two CNPJs give two bracketed groups and six
            // distinct parameters.
            for (int i = 0; i < cnpjs.Count; i++)
            {
                CNPJCPFAlfanumerico cnpjDto = HelperXml.GetParamsCNPJAlfa(cnpjs[i]);
                string baseParam = "CNPJBASE" + i;
                string ordemParam = "CNPJORDEM" + i;
                string dvParam = "CNPJDV" + i;

                // Prefix and parameter names are filled in here, so the finished group text must
                // not be formatted again with these arguments.
                whereClauses.Add(string.Format("(CNPJBASE = {0}{1} AND CNPJORDEM = {0}{2} AND CNPJDV = {0}{3})",
                    dbProvider.DBParameterPrefix(), baseParam, ordemParam, dvParam));

                dataParameters.Add(baseParam, cnpjDto.CnpjBase.HasValue ? (object)cnpjDto.CnpjBase.Value : DBNull.Value);
                dataParameters.Add(ordemParam, cnpjDto.CnpjOrdem.HasValue ? (object)cnpjDto.CnpjOrdem.Value : DBNull.Value);
                dataParameters.Add(dvParam, cnpjDto.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjDto.CnpjDv.Value) : DBNull.Value);
            }

            string whereClause = string.Join(" OR ", whereClauses);
            // A single Format call fills both placeholders: {0} for the prefix in the SET and KIND
            // parts, {1} for the joined groups.
            string updateQuery = string.Format(sql, dbProvider.DBParameterPrefix(), whereClause);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, updateQuery, dataParameters, false);
        }

        /// <summary>
        /// Returns the stored NSU for the CNPJ and kind, or 0 when there is no row; with several
        /// matches the first returned row wins.
        /// </summary>
        public Int64 GetLastNSU(string cnpj, DFeDocumentKindEnum dfeKind)
        {
            CNPJCPFAlfanumerico cnpjDto = HelperXml.GetParamsCNPJAlfa(cnpj);

            var sql = "SELECT NSU FROM TBDFECONFIG WHERE KIND = {0}KIND AND CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters dataParameters = new DataBaseParameters(dbProvider);
            dataParameters.Add("KIND", dfeKind.GetHashCode());
            dataParameters.Add("CNPJBASE", cnpjDto.CnpjBase.HasValue ? (object)cnpjDto.CnpjBase.Value : DBNull.Value);
            dataParameters.Add("CNPJORDEM", cnpjDto.CnpjOrdem.HasValue ? (object)cnpjDto.CnpjOrdem.Value : DBNull.Value);
            dataParameters.Add("CNPJDV", cnpjDto.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjDto.CnpjDv.Value) : DBNull.Value);

            DataSet dSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dataParameters);
            long nsu = 0;
            
            if (dSet.Tables.Count > 0 && dSet.Tables[0].Rows.Count > 0)
            {
                // Going through ToString means a NULL NSU reaches Convert.ToInt64 as an empty
                // string and throws, so the column must hold a value.
                nsu = Convert.ToInt64(dSet.Tables[0].Rows[0]["NSU"].ToString());
            }

            return nsu;
        }

        /// <summary>
        /// Removes every configuration row of one DFe instance, active or not.
        /// </summary>
        public void RemoveDFeConfigsFromDFeInstance(long dfeInstance)
        {
            // The long id is written into the SQL text as a number, so this call binds no
            // parameters and needs no prefix.
            string query = string.Format(@"DELETE FROM TBDFECONFIG WHERE DFEINSTANCEID = {0}", dfeInstance);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Returns the configuration for a CNPJ and kind, the first row if several match, or null
        /// when none does.
        /// </summary>
        public DFeConfigVO GetDFeConfig(string cnpj, DFeDocumentKindEnum DocumentKind)
        {
            CNPJCPFAlfanumerico cnpjDto = HelperXml.GetParamsCNPJAlfa(cnpj);

            var query = @"SELECT ID, CNPJSTR, KIND, CERTIFICATE, NSU, LASTCONSULTATION, STARTTYPE, STARTDATE, DFEINSTANCEID, UF, INTEGRATEMANIFESTATIONRETURN, LASTRETURNXML, ADVANCECONSULT, STORERETURNS, ACTIVE 
                           FROM TBDFECONFIG 
                           WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND KIND = {0}KIND";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("CNPJBASE", cnpjDto.CnpjBase.HasValue ? (object)cnpjDto.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjDto.CnpjOrdem.HasValue ? (object)cnpjDto.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", cnpjDto.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjDto.CnpjDv.Value) : DBNull.Value);
            parameters.Add("KIND", DocumentKind.GetHashCode());

            var result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            if (result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
            {
                return FillDFeConfig(result.Tables[0].Rows[0]);
            }
            else
                return null;
        }

        /// <summary>
        /// Changes only NSU for the row with the object's Id; all other columns stay as stored.
        /// </summary>
        public void UpdateNSUDFeConfig(DFeConfigVO dFeConfigVO)
        {
            var query = @"UPDATE TBDFECONFIG SET NSU = {0}NSU WHERE ID = {0}ID";
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("NSU", dFeConfigVO.NSU);
            parameters.Add("ID", dFeConfigVO.Id);

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Saves only the last consultation time and its returned XML, so a consultation can be
        /// recorded without rewriting the whole row.
        /// </summary>
        public void UpdateLastConsultDFeConfig(DFeConfigVO dFeConfigVO)
        {
            var query = @"UPDATE TBDFECONFIG SET LASTCONSULTATION = {0}LASTCONSULTATION, LASTRETURNXML = {0}LASTRETURNXML WHERE ID = {0}ID";
            DataBaseParameters parameters = new DataBaseParameters();
            // MinValue is stored as NULL, so FillDFeConfig will read it back as MinValue.
            parameters.Add("LASTCONSULTATION", dFeConfigVO.LastConsultation == DateTime.MinValue ? DBNull.Value : (object)dFeConfigVO.LastConsultation);
            parameters.Add("LASTRETURNXML", dFeConfigVO.LastReturnXml);
            parameters.Add("ID", dFeConfigVO.Id);

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Replaces the certificate value on every row that holds oldCertId, across all CNPJs and
        /// kinds; if no row holds it, nothing changes.
        /// </summary>
        public void UpdateJobCertificateId (string oldCertId, string newCertId)
        {
            var sql = "UPDATE TBDFECONFIG SET CERTIFICATE = {0}NEWCERTID WHERE CERTIFICATE = {0}OLDCERTID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters dataParameters = new DataBaseParameters();
            dataParameters.Add("NEWCERTID", newCertId);
            dataParameters.Add("OLDCERTID", oldCertId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, dataParameters, false);
        }

        /// <summary>
        /// Loads one row by primary key, or returns null when the id is not found.
        /// </summary>
        public DFeConfigVO GetDFeConfigById (long id)
        {
            var query = @"SELECT ID, CNPJSTR, KIND, CERTIFICATE, NSU, LASTCONSULTATION, STARTTYPE, STARTDATE, DFEINSTANCEID, UF, INTEGRATEMANIFESTATIONRETURN, LASTRETURNXML, ADVANCECONSULT, STORERETURNS, ACTIVE 
                           FROM TBDFECONFIG WHERE ID = {0}ID";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("ID", id);

            var result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            if (result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
            {
                return FillDFeConfig(result.Tables[0].Rows[0]);
            }
            else
                return null;
        }
    }
}
