/*
 * Data access for a document front end. Seller, supplier and carrier lookups read the user cache
 * table. The front-end document table is stored, queried, updated and deleted by a 44-digit
 * document key split into three numeric columns together with a job id. Correction, discard and
 * reprocess rows are recorded against a front-end document's ID. Every method runs on the
 * connection, transaction and provider it inherits, so the caller decides the transaction scope.
 * SQL text carries {0} placeholders that are replaced with the provider's parameter prefix before
 * it runs.
 */
using System;
using System.Data;
using System.Text;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.SELDERIX;
using System.Collections.Generic;
using JalvaTec.Services.Business.LogDocument;
using System.Linq;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Abstract base for the ISelderixDAO contract. dbConnection, dbTransaction and dbProvider are
    /// not declared in this class, so they come from AbstractDAOImpl. Two parameter styles appear:
    /// dbProvider.CreateParameter with an explicit DbType, and DataBaseParameters built from
    /// DatabaseContext.Instance.Provider where Add takes a name and value.
    /// </summary>
    public abstract class AbstractSelderixDAOImpl : JalvaTec.Services.DAO.AbstractDAOImpl, ISelderixDAO
    {
        /// <summary>
        /// Looks up a user cache row by its STATEINSCRIPTIONORREGISTRATIONCODE and maps it through
        /// LoadSeller. Only rows whose STATUS equals 2 qualify. It returns null when nothing
        /// matches, and uses only the first row when several do.
        /// </summary>
        public SellerVO FindSeller(int register)
        {
            string sql = @"
                SELECT  
                    NAME,
                    PASSWORD, 
                    CNPJORCPF, 
                    STATEINSCRIPTIONORREGISTRATIONCODE, 
                    USERGROUP
                FROM 
                    TBUSERCACHE 
                WHERE 
                    STATEINSCRIPTIONORREGISTRATIONCODE = {0}REGISTER AND 
                    STATUS = {0}STATUS";

            DataBaseParameters parameters = new DataBaseParameters();

            // The STATUS value 2 is bound as a parameter here, not written into the SQL text. The
            // int register is widened to an Int64 parameter at the next step.
            parameters.Add(dbProvider.CreateParameter("STATUS", 2, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("REGISTER", register, ParameterDirection.Input, DbType.Int64));

            DataSet dtSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, string.Format(sql, dbProvider.DBParameterPrefix()), parameters);
            // Tables[0] is the single result set of the SELECT. An empty table is reported as null
            // rather than as an empty SellerVO.
            if (dtSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return LoadSeller(dtSet.Tables[0].Rows[0]);
            }

        }

        /// <summary>
        /// Same query shape as FindSeller, but it matches on CNPJORCPF, so the same seller mapping
        /// can be reached by document number instead of registration code.
        /// </summary>
        public SellerVO FindSellerByCpf(string cpf)
        {
            string sql = @"
                SELECT  
                    NAME, 
                    PASSWORD, 
                    CNPJORCPF, 
                    STATEINSCRIPTIONORREGISTRATIONCODE, 
                    USERGROUP
                FROM 
                    TBUSERCACHE 
                WHERE 
                    STATUS = {0}STATUS AND
                    CNPJORCPF = {0}CNPJORCPF";

            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add(dbProvider.CreateParameter("STATUS", 2, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("CNPJORCPF", cpf, ParameterDirection.Input, DbType.String));

            DataSet dtSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, string.Format(sql, dbProvider.DBParameterPrefix()), parameters);
            if (dtSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return LoadSeller(dtSet.Tables[0].Rows[0]);
            }
        }

        /// <summary>
        /// Shared row mapper for both seller lookups. It expects the five columns selected by
        /// FindSeller and FindSellerByCpf. A missing column makes the DataRow indexer throw.
        /// </summary>
        private SellerVO LoadSeller(DataRow row)
        {
            SellerVO result = new SellerVO();

            result.Name = Convert.ToString(row["NAME"]);
            // A database null password becomes an empty string, so callers get a non-null
            // Password.
            result.Password = (object)DBNull.Value == row["PASSWORD"] ? string.Empty : Convert.ToString(row["PASSWORD"]);
            result.CPF = Convert.ToString(row["CNPJORCPF"]);
            result.RG = Convert.ToString(row["STATEINSCRIPTIONORREGISTRATIONCODE"]);
            // Conventional is a flag derived from USERGROUP: a value of 1 gives true, and any
            // other number gives false. For example, USERGROUP 1 gives true and USERGROUP 3 gives
            // false. A null USERGROUP would fail in Convert.ToInt32.
            result.Conventional = Convert.ToInt32(row["USERGROUP"]) == 1;
            return result;
        }

        /// <summary>
        /// Active-status lookup by CNPJORCPF that selects EMAIL instead of USERGROUP. It returns
        /// null when there is no match, otherwise the first row mapped by LoadSupplier.
        /// </summary>
        public SupplierVO FindSupplier(string CNPJorCPF)
        {
            string sql = @"
                SELECT 
                    NAME,
                    PASSWORD,
                    CNPJORCPF,
                    STATEINSCRIPTIONORREGISTRATIONCODE,
                    EMAIL
                FROM
                    TBUSERCACHE 
                WHERE 
                    STATUS = {0}STATUS AND
                    CNPJORCPF = {0}CNPJORCPF";

            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add(dbProvider.CreateParameter("STATUS", 2, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("CNPJORCPF", CNPJorCPF, ParameterDirection.Input, DbType.String));

            DataSet dtSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, string.Format(sql, dbProvider.DBParameterPrefix()), parameters);
            if (dtSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return LoadSupplier(dtSet.Tables[0].Rows[0]);
            }

        }

        /// <summary>
        /// Maps the supplier query's columns. STATEINSCRIPTIONORREGISTRATIONCODE fills IEorRG, and
        /// a null PASSWORD becomes an empty string.
        /// </summary>
        private SupplierVO LoadSupplier(DataRow row)
        {
            SupplierVO result = new SupplierVO();

            result.Name = Convert.ToString(row["NAME"]);
            result.Password = (object)DBNull.Value == row["PASSWORD"] ? string.Empty : Convert.ToString(row["PASSWORD"]);
            result.CNPJorCPF = Convert.ToString(row["CNPJORCPF"]);
            result.IEorRG = Convert.ToString(row["STATEINSCRIPTIONORREGISTRATIONCODE"]);
            result.Email = Convert.ToString(row["EMAIL"]);

            return result;
        }

        /// <summary>
        /// Runs the same SQL as FindSupplier but maps into CarrierVO. CNPJORCPF fills CNPJ, and the
        /// registration code column fills IE.
        /// </summary>
        public CarrierVO FindCarrier(string CNPJ)
        {
            string sql = @"
                SELECT 
                    NAME,
                    PASSWORD,
                    CNPJORCPF,
                    STATEINSCRIPTIONORREGISTRATIONCODE,
                    EMAIL
                FROM 
                    TBUSERCACHE 
                WHERE 
                    STATUS = {0}STATUS AND
                    CNPJORCPF = {0}CNPJORCPF";

            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add(dbProvider.CreateParameter("STATUS", 2, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("CNPJORCPF", CNPJ, ParameterDirection.Input, DbType.String));

            DataSet dtSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, string.Format(sql, dbProvider.DBParameterPrefix()), parameters);
            if (dtSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return LoadCarrier(dtSet.Tables[0].Rows[0]);
            }

        }

        /// <summary>
        /// Same column-to-property pattern as LoadSupplier, with CarrierVO's property names.
        /// </summary>
        private CarrierVO LoadCarrier(DataRow row)
        {
            CarrierVO result = new CarrierVO();

            result.Name = Convert.ToString(row["NAME"]);
            result.Password = (object)DBNull.Value == row["PASSWORD"] ? string.Empty : Convert.ToString(row["PASSWORD"]);
            result.CNPJ = Convert.ToString(row["CNPJORCPF"]);
            result.IE = Convert.ToString(row["STATEINSCRIPTIONORREGISTRATIONCODE"]);
            result.Email = Convert.ToString(row["EMAIL"]);

            return result;
        }

        /// <summary>
        /// Tells whether a front-end row already exists for this job and document key. The key is
        /// split the same way InsertFrontEndDocument stores it, so a document inserted earlier is
        /// found again.
        /// </summary>
        public bool HasFrontEndRegister(long jobId, string documentKey)
        {
            // ToLower runs first so that a prefix written as "NFe" or "NFE" is also removed by
            // Replace. What remains must hold at least 44 digits. A shorter string makes Substring
            // throw, and non-digits make Convert.ToInt64 throw.
            documentKey = documentKey.ToLower().Replace("nfe", "");

            // The 44 digits are split 15 + 15 + 14 so that each part fits in a long. Example: the
            // digits 1234567890123456789012 001 000000123 1234567890 give key1 123456789012345,
            // key2 678901200100000 and key3 01231234567890, which is stored as 1231234567890.
            long key1 = Convert.ToInt64(documentKey.Substring(0, 15));
            long key2 = Convert.ToInt64(documentKey.Substring(15, 15));
            long key3 = Convert.ToInt64(documentKey.Substring(30, 14));

            string sql = "SELECT COUNT(*) FROM TBAVONFRONTEND WHERE JOBID = {0}JOBID AND DOCUMENTKEY1 = {0}DOCUMENTKEY1 AND DOCUMENTKEY2 = {0}DOCUMENTKEY2 AND DOCUMENTKEY3 = {0}DOCUMENTKEY3";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("JOBID", jobId);
            parameters.Add("DOCUMENTKEY1", key1);
            parameters.Add("DOCUMENTKEY2", key2);
            parameters.Add("DOCUMENTKEY3", key3);


            object count = DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters);

            // COUNT(*) comes back as a provider-specific object, so it is converted before the
            // comparison. Any count of 1 or more returns true.
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// Adds one front-end row. DOCUMENTNUMBER and SERIE are not read from the VO; they are cut
        /// out of the document key. PROCESSID is not part of this INSERT and is set later by
        /// UpdateFrontEndDocument or the four-argument SetFrontEndDocumentStatus.
        /// </summary>
        public void InsertFrontEndDocument(SELDERIXFrontEndDocumentVO document)
        {
            string sql = @"INSERT INTO TBAVONFRONTEND 
                            (REGISTRO, MKT, RETURNDATE, CSTAT, DESCRIPTION, STATUS, JOBID, ORIGINALPROCESSID, DOCUMENTNUMBER, SERIE, EMISSIONDATE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3)
                           VALUES
                            ({0}REGISTRO, {0}MKT, {0}RETURNDATE, {0}CSTAT, {0}DESCRIPTION, {0}STATUS, {0}JOBID, {0}ORIGINALPROCESSID, {0}DOCUMENTNUMBER, {0}SERIE, {0}EMISSIONDATE, {0}DOCUMENTKEY1, {0}DOCUMENTKEY2, {0}DOCUMENTKEY3)";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // A negative Registro or MKT is stored as a database null. FillFrontEndDocument
            // assigns these properties only when the column is not null, so a null column leaves
            // the VO's default in place.
            if (document.Registro > -1)
                parameters.Add("REGISTRO", document.Registro);
            else
                parameters.Add("REGISTRO", DBNull.Value);

            if (document.MKT > -1)
                parameters.Add("MKT", document.MKT);
            else
                parameters.Add("MKT", DBNull.Value);

            parameters.Add("RETURNDATE", document.ReturnDate);
            // CStat is bound as its string form here.
            parameters.Add("CSTAT", document.CStat.ToString());
            parameters.Add("DESCRIPTION", document.Description);
            parameters.Add("STATUS", (int)document.Status);
            parameters.Add("JOBID", document.JobId);
            parameters.Add("ORIGINALPROCESSID", document.OriginalProcessId);

            // The same normalisation as the other key methods. After the prefix is removed, the
            // positions below refer to the 44-digit body.
            string key = document.DocumentKey.ToLower().Replace("nfe", "");

            // Digits 25 to 33 of the key become the document number, and digits 22 to 24 become
            // the series. With the example key from HasFrontEndRegister, "000000123" gives 123 and
            // "001" gives series 1. FillFrontEndDocument pads them back to 9 and 3 characters.
            int documentNumber = int.Parse(key.Substring(25, 9));
            parameters.Add("DOCUMENTNUMBER", documentNumber);

            Int16 serie = Int16.Parse(key.Substring(22, 3));
            parameters.Add("SERIE", serie);

            parameters.Add("EMISSIONDATE", document.EmissionDate);

            // These are stored as the three key columns that HasFrontEndRegister,
            // UpdateFrontEndDocument, DeleteFrontEndDocument and SetFrontEndDocumentStatus match
            // on together with JOBID.
            long key1 = Convert.ToInt64(key.Substring(0, 15));
            long key2 = Convert.ToInt64(key.Substring(15, 15));
            long key3 = Convert.ToInt64(key.Substring(30, 14));

            parameters.Add("DOCUMENTKEY1", key1);
            parameters.Add("DOCUMENTKEY2", key2);
            parameters.Add("DOCUMENTKEY3", key3);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Overwrites the mutable columns of the row matched by JOBID and the three key parts.
        /// Unlike the insert, MKT and Registro are written as they are, with no negative-to-null
        /// mapping. DOCUMENTNUMBER and SERIE are not touched. A key with no matching row updates
        /// nothing and raises no error.
        /// </summary>
        public void UpdateFrontEndDocument(SELDERIXFrontEndDocumentVO document)
        {
            string sql = @"UPDATE TBAVONFRONTEND SET
                             RETURNDATE = {0}RETURNDATE, 
                             CSTAT = {0}CSTAT, 
                             DESCRIPTION = {0}DESCRIPTION, 
                             STATUS = {0}STATUS, 
                             PROCESSID = {0}PROCESSID,
                             MKT = {0}MKT,
                             REGISTRO = {0}REGISTRO,
                             ORIGINALPROCESSID = {0}ORIGINALPROCESSID,
                             EMISSIONDATE = {0}EMISSIONDATE
                           WHERE JOBID = {0}JOBID AND DOCUMENTKEY1 = {0}DOCUMENTKEY1 AND DOCUMENTKEY2 = {0}DOCUMENTKEY2 AND DOCUMENTKEY3 = {0}DOCUMENTKEY3";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("RETURNDATE", document.ReturnDate);
            parameters.Add("CSTAT", document.CStat);
            parameters.Add("DESCRIPTION", document.Description);
            parameters.Add("STATUS", (int)document.Status);
            parameters.Add("PROCESSID", document.ProcessId);
            parameters.Add("JOBID", document.JobId);
            parameters.Add("MKT", document.MKT);
            parameters.Add("REGISTRO", document.Registro);
            parameters.Add("ORIGINALPROCESSID", document.OriginalProcessId);
            parameters.Add("EMISSIONDATE", document.EmissionDate);

            // The key is split exactly as at insert time; otherwise the WHERE clause would not
            // find the stored row.
            string key = document.DocumentKey.ToLower().Replace("nfe", "");

            long key1 = Convert.ToInt64(key.Substring(0, 15));
            long key2 = Convert.ToInt64(key.Substring(15, 15));
            long key3 = Convert.ToInt64(key.Substring(30, 14));

            parameters.Add("DOCUMENTKEY1", key1);
            parameters.Add("DOCUMENTKEY2", key2);
            parameters.Add("DOCUMENTKEY3", key3);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Deletes the row for this job and key. It does not remove correction, discard or
        /// reprocess rows that point at the row's ID; RemoveFrontEndDocumentByOriginalProcessId
        /// removes those children before their parents.
        /// </summary>
        public void DeleteFrontEndDocument(long jobId, string documentKey)
        {
            documentKey = documentKey.ToLower().Replace("nfe", "");

            string sql = "DELETE FROM TBAVONFRONTEND WHERE JOBID = {0}JOBID AND DOCUMENTKEY1 = {0}DOCUMENTKEY1 AND DOCUMENTKEY2 = {0}DOCUMENTKEY2 AND DOCUMENTKEY3 = {0}DOCUMENTKEY3";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("JOBID", jobId);

            long key1 = Convert.ToInt64(documentKey.Substring(0, 15));
            long key2 = Convert.ToInt64(documentKey.Substring(15, 15));
            long key3 = Convert.ToInt64(documentKey.Substring(30, 14));

            parameters.Add("DOCUMENTKEY1", key1);
            parameters.Add("DOCUMENTKEY2", key2);
            parameters.Add("DOCUMENTKEY3", key3);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Changes only STATUS on the matching row. The enum is stored as its int value, the same
        /// way InsertFrontEndDocument stores Status.
        /// </summary>
        public void SetFrontEndDocumentStatus(long jobId, string documentKey, SELDERIXFrontEndStatusVO newStatus)
        {
            string sql = @"UPDATE TBAVONFRONTEND SET
                             STATUS = {0}STATUS
                           WHERE JOBID = {0}JOBID AND DOCUMENTKEY1 = {0}DOCUMENTKEY1 AND DOCUMENTKEY2 = {0}DOCUMENTKEY2 AND DOCUMENTKEY3 = {0}DOCUMENTKEY3";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("STATUS", (int)newStatus);
            parameters.Add("JOBID", jobId);

            documentKey = documentKey.ToLower().Replace("nfe", "");

            long key1 = Convert.ToInt64(documentKey.Substring(0, 15));
            long key2 = Convert.ToInt64(documentKey.Substring(15, 15));
            long key3 = Convert.ToInt64(documentKey.Substring(30, 14));

            parameters.Add("DOCUMENTKEY1", key1);
            parameters.Add("DOCUMENTKEY2", key2);
            parameters.Add("DOCUMENTKEY3", key3);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Same as the three-argument overload, but it also records which process made the change
        /// by writing PROCESSID in the same UPDATE.
        /// </summary>
        public void SetFrontEndDocumentStatus(long jobId, string documentKey, SELDERIXFrontEndStatusVO newStatus, long processId)
        {
            string sql = @"UPDATE TBAVONFRONTEND SET
                             STATUS = {0}STATUS,
                             PROCESSID = {0}PROCESSID
                           WHERE JOBID = {0}JOBID AND DOCUMENTKEY1 = {0}DOCUMENTKEY1 AND DOCUMENTKEY2 = {0}DOCUMENTKEY2 AND DOCUMENTKEY3 = {0}DOCUMENTKEY3";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("STATUS", (int)newStatus);
            parameters.Add("PROCESSID", processId);
            parameters.Add("JOBID", jobId);

            documentKey = documentKey.ToLower().Replace("nfe", "");

            long key1 = Convert.ToInt64(documentKey.Substring(0, 15));
            long key2 = Convert.ToInt64(documentKey.Substring(15, 15));
            long key3 = Convert.ToInt64(documentKey.Substring(30, 14));

            parameters.Add("DOCUMENTKEY1", key1);
            parameters.Add("DOCUMENTKEY2", key2);
            parameters.Add("DOCUMENTKEY3", key3);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Loads front-end rows by primary key. It builds one "ID = param" condition per id, joined
        /// with OR, each with its own parameter. These rows are not joined to the job table, so
        /// ThreadJobId stays unset.
        /// </summary>
        public List<SELDERIXFrontEndDocumentVO> FindFrontEndDocuments(long[] ids)
        {
            StringBuilder sql = new StringBuilder("SELECT * FROM TBAVONFRONTEND WHERE ");
            
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            for (int i = 0; i < ids.Length; i++)
            {
                if (i > 0) sql.Append(" OR ");

                // Parameter names come from the array position, so repeated ids still get distinct
                // names. For example, ids {7, 9} give "ID = p0_ID OR ID = p1_ID", where p stands
                // for the provider's prefix.
                string paramName = string.Format("{0}_ID", i);
                sql.AppendFormat("ID = {0}{1}", dbProvider.DBParameterPrefix(), paramName);
                parameters.Add(paramName, ids[i]);
            }

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql.ToString(), parameters);
            List<SELDERIXFrontEndDocumentVO> result = new List<SELDERIXFrontEndDocumentVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SELDERIXFrontEndDocumentVO doc = new SELDERIXFrontEndDocumentVO();
                FillFrontEndDocument(row, doc);

                result.Add(doc);
            }

            return result;
        }

        /// <summary>
        /// Main filtered search. It joins each front-end row to its job to pick up THREADID, limits
        /// the results by emission date range and status, and then adds AND conditions for each
        /// filter field that is set. The SQL keeps {0} placeholders until a single string.Format
        /// just before execution.
        /// </summary>
        public List<SELDERIXFrontEndDocumentVO> FindFrontEndDocuments(SELDERIXFrontEndDocumentFilterVO filter, bool useSecondModelFrontEnd = false, List<int> cStatsUserGroup = null)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            string whereStatus = string.Empty;
            // The All status expands to Corrected, Uncorrected and Resent. Any other status gives
            // a single value. The values are written into the IN list directly rather than bound
            // as parameters.
            if (filter.Status == SELDERIXFrontEndStatusVO.All)
                whereStatus = string.Format("{0}, {1}, {2}", SELDERIXFrontEndStatusVO.Corrected.GetHashCode(), SELDERIXFrontEndStatusVO.Uncorrected.GetHashCode(), SELDERIXFrontEndStatusVO.Resent.GetHashCode());
            else
                whereStatus = filter.Status.GetHashCode().ToString();

            StringBuilder sql = new StringBuilder();
            List<SELDERIXFrontEndDocumentVO> result = new List<SELDERIXFrontEndDocumentVO>();

            // In the second model, results are also limited to the cStat codes in cStatsUserGroup.
            // An empty list makes whereCstats empty, and the method returns an empty result
            // without running a query.
            if (useSecondModelFrontEnd)
            {
                // NÃO BUSCAR NADA SE O USUÁRIO NÃO TIVER GRUPOS DE CSTAT
                string whereCstats = string.Join(",", cStatsUserGroup);
                if (string.IsNullOrEmpty(whereCstats))
                    return result;

                sql.Append(@"SELECT FE.*, J.THREADID
                  FROM TBAVONFRONTEND FE, TBNDDJOB J
                  WHERE FE.JOBID = J.ID AND
                        FE.EMISSIONDATE BETWEEN {0}STARTDATE AND {0}ENDDATE AND
                        FE.STATUS IN (" + whereStatus + ") AND FE.CSTAT IN (" + whereCstats + ")");
            }
            else
            {
                sql.Append(@"SELECT FE.*, J.THREADID
                  FROM TBAVONFRONTEND FE, TBNDDJOB J
                  WHERE FE.JOBID = J.ID AND
                        FE.EMISSIONDATE BETWEEN {0}STARTDATE AND {0}ENDDATE AND
                        FE.STATUS IN (" + whereStatus + ") ");
            }

            parameters.Add("STARTDATE", filter.BeginDate);
            parameters.Add("ENDDATE", filter.EndDate);

            // InitField.iNumberOpt marks a filter field as not set. Only fields that differ from
            // it add an AND condition and a parameter. Passing a RejectionCause in the second
            // model adds an equality check on top of the CSTAT IN list.
            if (filter.MKT != InitField.iNumberOpt)
            {
                sql.Append("AND FE.MKT = {0}MKT ");
                parameters.Add("MKT", filter.MKT);
            }

            if (filter.RejectionCause != InitField.iNumberOpt)
            {
                sql.Append("AND FE.CSTAT = {0}CSTAT ");
                parameters.Add("CSTAT", filter.RejectionCause);
            }
            if (filter.Registro != InitField.iNumberOpt)
            {
                sql.Append("AND FE.REGISTRO = {0}REGISTRO ");
                parameters.Add("REGISTRO", filter.Registro);
            }

            // The range text is turned into a group of OR conditions with its own numbered
            // parameters. The group is wrapped in parentheses so that its ORs do not loosen the
            // surrounding ANDs.
            if (!string.IsNullOrWhiteSpace(filter.DocNumberRange))
                sql.Append("AND (" + CreateNumericRangeFilterWhere(filter.DocNumberRange, parameters, "FE", "DOCUMENTNUMBER") + ") ");

            if (!string.IsNullOrWhiteSpace(filter.SeriesRange))
                sql.Append("AND (" + CreateNumericRangeFilterWhere(filter.SeriesRange, parameters, "FE", "SERIE") + ") ");

            // When the filter's user carries job ids, results are limited to those jobs. An empty
            // list adds no job condition.
            List<int> documentsByUserWebSkyNet = filter.User.JobIdList;
            if (documentsByUserWebSkyNet.Count > 0)
                sql.Append(string.Format(" AND J.ID IN ({0}) ", string.Join(",", documentsByUserWebSkyNet)));

            // The fragments from CreateNumericRangeFilterWhere have already been formatted and
            // contain no braces, so this second Format only fills the placeholders added in this
            // method.
            string finalSql = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, finalSql, parameters);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SELDERIXFrontEndDocumentVO doc = new SELDERIXFrontEndDocumentVO();
                FillFrontEndDocument(row, doc);

                result.Add(doc);
            }

            return result;
        }

        /// <summary>
        /// Retorna a relação de jobs que o usuário pode acessar
        /// Pelo o que eu faço parte de grupo jobs que o usuásrio e seus grupos
        /// Estão no processo de impressão
        /// </summary>
        /// <param name="userAndGroups"></param>
        /// <returns></returns>
        private List<long> GetAllJobsPermissioneds(List<long> userAndGroups)
        {
            // Builds an IN list from the given user and group ids and collects each distinct
            // NDDJOBID from the permission table. The ids are written into the SQL text.
            var sql = String.Format("SELECT DISTINCT NDDJOBID FROM TBMONITORPERMISSION WHERE USERID IN ({0})", String.Join(",", userAndGroups));
            
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            List<long> result = new List<long>();
            foreach (DataRow row in ds.Tables[0].Rows)
                result.Add(Convert.ToInt64(row["NDDJOBID"]));
            return result;
        }

        /// <summary>
        /// Returns the distinct group ids for one user. The int id is concatenated into the SQL.
        /// </summary>
        private List<long> GetAllUserGroups(int userId)
        {
            var sql = "select DISTINCT GROUPID from TBUSERGROUP where USERID = " + userId;
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            List<long> result = new List<long>();
            foreach (DataRow row in ds.Tables[0].Rows)
                result.Add(Convert.ToInt64(row["GROUPID"]));
            return result;
        }

        /// <summary>
        /// Runs the same filtered search and indexes the results by Id. Assigning through the
        /// indexer means a repeated Id keeps the last row instead of throwing.
        /// </summary>
        public IDictionary<long, SELDERIXFrontEndDocumentVO> FindFrontEndDocumentsDictionary(SELDERIXFrontEndDocumentFilterVO filter, bool useSecondModelFrontEnd = false, List<int> cStatsUserGroup = null)
        {
            List<SELDERIXFrontEndDocumentVO> documents = FindFrontEndDocuments(filter, useSecondModelFrontEnd, cStatsUserGroup);
            IDictionary<long, SELDERIXFrontEndDocumentVO> result = new Dictionary<long, SELDERIXFrontEndDocumentVO>();

            foreach (SELDERIXFrontEndDocumentVO doc in documents)
                result[doc.Id] = doc;

            return result;
        }

        /// <summary>
        /// Shared mapper for every query that selects FE.*. It is used by both
        /// FindFrontEndDocuments overloads and through the correction, discard and reprocess
        /// readers. It reverses the storage format: numeric columns become zero-padded strings, and
        /// the three key parts are joined back into the prefixed key.
        /// </summary>
        private void FillFrontEndDocument(DataRow row, SELDERIXFrontEndDocumentVO doc)
        {
            doc.Id = Convert.ToInt64(row["ID"]);

            // REGISTRO, MKT and PROCESSID can be null in the table. In that case the property is
            // left as the VO initialised it.
            if (!row.IsNull("REGISTRO"))
                doc.Registro = Convert.ToInt32(row["REGISTRO"]);
            if (!row.IsNull("MKT"))
                doc.MKT = Convert.ToInt32(row["MKT"]);

            doc.ReturnDate = Convert.ToDateTime(row["RETURNDATE"]);
            doc.CStat = Convert.ToInt32(row["CSTAT"]);
            doc.Description = row["DESCRIPTION"].ToString();
            doc.Status = (SELDERIXFrontEndStatusVO)Convert.ToInt16(row["STATUS"]);

            if (!row.IsNull("PROCESSID"))
                doc.ProcessId = Convert.ToInt64(row["PROCESSID"]);

            doc.OriginalProcessId = Convert.ToInt64(row["ORIGINALPROCESSID"]);
            doc.JobId = Convert.ToInt64(row["JOBID"]);

            // THREADID exists only when the query joined the job table, so the column is checked
            // before it is read. This lets the same mapper serve queries without that join.
            if (row.Table.Columns.Contains("THREADID") && !row.IsNull("THREADID"))
                doc.ThreadJobId = Convert.ToInt64(row["THREADID"]);

            // Stored as numbers, these lose their leading zeros. Padding restores fixed widths:
            // 123 becomes "000000123", and series 1 becomes "001".
            doc.DocumentNumber = Convert.ToInt32(row["DOCUMENTNUMBER"]).ToString().PadLeft(9, '0');
            doc.Serie = Convert.ToInt16(row["SERIE"]).ToString().PadLeft(3, '0');
            doc.EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]);

            // Each key part is padded back to its split width of 15, 15 or 14. For example, key3
            // 1231234567890 becomes "01231234567890". Without padding, the joined key would be
            // shorter than 44 digits and would not match the insert-time split.
            string key1 = row["DOCUMENTKEY1"].ToString().PadLeft(15, '0');
            string key2 = row["DOCUMENTKEY2"].ToString().PadLeft(15, '0');
            string key3 = row["DOCUMENTKEY3"].ToString().PadLeft(14, '0');

            // The prefix is added back as "NFe", whatever case the caller originally used.
            doc.DocumentKey = "NFe" + key1 + key2 + key3;
        }

        /// <summary>
        /// Maps one row of the correction join. The correction's own fields come from the
        /// correction columns, and the same row is then passed to FillFrontEndDocument to build the
        /// parent document.
        /// </summary>
        private void FillFrontEndCorrection(DataRow row, SELDERIXFrontEndCorrectionVO corr)
        {
            corr.CorrectionDate = Convert.ToDateTime(row["CORRECTIONDATE"]);
            corr.FieldName = Convert.ToString(row["FIELDNAME"]);
            corr.NewValue = Convert.ToString(row["NEWVALUE"]);
            corr.OldValue = Convert.ToString(row["OLDVALUE"]);
            corr.UserName = Convert.ToString(row["USERNAME"]);
            // Correction status and description live in CORR_CSTAT and CORR_DESCRIPTION, so they
            // stay separate from the front-end row's CSTAT and DESCRIPTION in a FE.*, C.* row. A
            // null GROUPNAME or OBSERVATION becomes an empty string.
            corr.Description = Convert.ToString(row["CORR_DESCRIPTION"]);
            corr.CStat = Convert.ToInt32(row["CORR_CSTAT"]);
            corr.GroupName = row.IsNull("GROUPNAME") ? string.Empty : Convert.ToString(row["GROUPNAME"]);
            corr.Observation = row.IsNull("OBSERVATION") ? string.Empty : Convert.ToString(row["OBSERVATION"]);
            corr.FrontEndDocument = new SELDERIXFrontEndDocumentVO();
            FillFrontEndDocument(row, corr.FrontEndDocument);
        }

        /// <summary>
        /// Turns range text into OR-joined SQL conditions on table.column, adding one parameter per
        /// value. The items come from RangeFilterItem.CreateItemsFromString. Example for column
        /// DOCUMENTNUMBER with an item Value "5" and then an item MinValue "10", MaxValue "20":
        /// "FE.DOCUMENTNUMBER = pDOCUMENTNUMBER_0 OR (FE.DOCUMENTNUMBER BETWEEN
        /// pDOCUMENTNUMBER_MIN_1 AND pDOCUMENTNUMBER_MAX_1)".
        /// </summary>
        private string CreateNumericRangeFilterWhere(string range, DataBaseParameters parameters, string table, string column)
        {
            StringBuilder sql = new StringBuilder();
            List<RangeFilterItem> itens = RangeFilterItem.CreateItemsFromString(range);

            int index = 0;
            foreach (RangeFilterItem item in itens)
            {
                if (index > 0) sql.Append(" OR ");
                // A non-empty Value means a single number. Otherwise the item is treated as a
                // range and both bounds are parsed. Text that is not an int makes int.Parse throw.
                if (item.Value != string.Empty)
                {
                    int value = int.Parse(item.Value);
                    // Parameter names include the column and the item index. This keeps them
                    // unique within one call, and separate between the DOCUMENTNUMBER and SERIE
                    // filters in the same query.
                    sql.Append(table + "." + column + " = {0}" + column + "_" + index.ToString());
                    parameters.Add(column + "_" + index.ToString(), value);
                }
                else
                {
                    int min = int.Parse(item.MinValue);
                    int max = int.Parse(item.MaxValue);
                    sql.Append("(" + table + "." + column + " BETWEEN {0}" + column + "_MIN_" + index.ToString());
                    sql.Append(" AND {0}" + column + "_MAX_" + index.ToString() + ")");
                    parameters.Add(column + "_MIN_" + index.ToString(), min);
                    parameters.Add(column + "_MAX_" + index.ToString(), max);
                }
                index++;
            }
            // The prefix is filled in here, so the returned fragment no longer contains {0} when
            // the caller appends it.
            return string.Format(sql.ToString(), dbProvider.DBParameterPrefix());
        }

        /// <summary>
        /// Lists each distinct non-null MKT in the front-end table. GROUP BY yields one row per
        /// value, and the array is sized from the row count.
        /// </summary>
        public int[] FindMKTDistinc()
        {
            string sql = "SELECT MKT FROM TBAVONFRONTEND WHERE MKT IS NOT NULL GROUP BY MKT";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            int[] ret = new int[ds.Tables[0].Rows.Count];

            int index = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ret[index] = Convert.ToInt32(row["MKT"]);
                index++;
            }
            return ret;
        }

        /// <summary>
        /// In the second model, only MKT values of rows whose CSTAT is in the user's groups and
        /// whose status is Uncorrected, Corrected or Resent are listed. Otherwise it behaves like
        /// the parameterless overload.
        /// </summary>
        public int[] FindMKTDistinc(bool useSecondModelFrontEnd, List<int> cStatsUserGroup)
        {
            string sql = string.Empty;
            if (useSecondModelFrontEnd)
            {
                // An empty cStat list returns an empty array before the IN list would be built
                // empty.
                if (cStatsUserGroup.Count == 0) return new int[] {};
                
                string whereCstats = string.Join(",", cStatsUserGroup);
                string whereStatus = string.Format("{0}, {1}, {2}", SELDERIXFrontEndStatusVO.Uncorrected.GetHashCode(), SELDERIXFrontEndStatusVO.Corrected.GetHashCode(), SELDERIXFrontEndStatusVO.Resent.GetHashCode());
                sql = "SELECT MKT FROM TBAVONFRONTEND WHERE MKT IS NOT NULL AND CSTAT IN (" + whereCstats + ") AND STATUS IN (" + whereStatus + ") GROUP BY MKT";
            }
            else
            {
                sql = "SELECT MKT FROM TBAVONFRONTEND WHERE MKT IS NOT NULL GROUP BY MKT";
            }

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            int[] ret = new int[ds.Tables[0].Rows.Count];

            int index = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ret[index] = Convert.ToInt32(row["MKT"]);
                index++;
            }
            return ret;
        }

        /// <summary>
        /// Returns every distinct CSTAT in ascending order, with no status restriction.
        /// </summary>
        public int[] FindReasonDistinc()
        {
            string sql = "SELECT DISTINCT CSTAT FROM TBAVONFRONTEND ORDER BY CSTAT ASC";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            int[] ret = new int[ds.Tables[0].Rows.Count];

            int index = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ret[index] = Convert.ToInt32(row["CSTAT"]);
                index++;
            }

            return ret;
        }

        /// <summary>
        /// Same as the parameterless overload but limited to one status. The status value is
        /// written into the SQL text.
        /// </summary>
        public int[] FindReasonDistinc(SELDERIXFrontEndStatusVO status)
        {
            string sql = string.Format("SELECT DISTINCT CSTAT FROM TBAVONFRONTEND WHERE STATUS = {0} ORDER BY CSTAT ASC", status.GetHashCode());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            int[] ret = new int[ds.Tables[0].Rows.Count];

            int index = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ret[index] = Convert.ToInt32(row["CSTAT"]);
                index++;
            }

            return ret;
        }

        /// <summary>
        /// INSERT template for a correction, with {0} placeholders for the provider prefix. The
        /// CORR_ column names are the ones FillFrontEndCorrection reads back.
        /// </summary>
        private static readonly string SqlInsertCorrection = "INSERT INTO TBFRONTENDCORRECTIONS (FRONTENDID, USERNAME, CORRECTIONDATE, FIELDNAME, OLDVALUE, NEWVALUE,\r\n                CORR_CSTAT, CORR_DESCRIPTION, GROUPNAME, OBSERVATION) VALUES ({0}FRONTENDID, {0}USERNAME, {0}CORRECTIONDATE,\r\n                {0}FIELDNAME, {0}OLDVALUE, {0}NEWVALUE, {0}CORR_CSTAT, {0}CORR_DESCRIPTION, {0}GROUPNAME, {0}OBSERVATION)";

        /// <summary>
        /// Records one correction. correction.FrontEndDocument must already carry the ID of an
        /// existing front-end row, which becomes FRONTENDID.
        /// </summary>
        public void InsertFrontEndCorrection(SELDERIXFrontEndCorrectionVO correction)
        {
            string sql = string.Format(SqlInsertCorrection, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("FRONTENDID", correction.FrontEndDocument.Id);
            parameters.Add("USERNAME", correction.UserName);
            parameters.Add("CORRECTIONDATE", correction.CorrectionDate);
            parameters.Add("FIELDNAME", correction.FieldName);
            parameters.Add("OLDVALUE", correction.OldValue);
            parameters.Add("NEWVALUE", correction.NewValue);
            parameters.Add("CORR_CSTAT", correction.CStat);
            parameters.Add("CORR_DESCRIPTION", correction.Description);
            parameters.Add("GROUPNAME", correction.GroupName);
            parameters.Add("OBSERVATION", correction.Observation);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// INSERT template for a discard record, linked to its front-end row by FRONTENDID.
        /// </summary>
        private static readonly string SqlInsertDiscard = "INSERT INTO TBFRONTENDDISCARD (FRONTENDID, USERNAME, DISCARDDATE) VALUES ({0}FRONTENDID, {0}USERNAME, {0}DISCARDDATE)";

        /// <summary>
        /// Records who discarded a front-end document and when. discard.FrontEndDocument.Id must
        /// already be set.
        /// </summary>
        public void InsertFrontEndDiscard(SELDERIXFrontEndDiscardVO discard)
        {
            string sql = string.Format(SqlInsertDiscard, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("FRONTENDID", discard.FrontEndDocument.Id);
            parameters.Add("USERNAME", discard.Username);
            parameters.Add("DISCARDDATE", discard.DiscardDate);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// INSERT template for a reprocess record. Its REPROCESSID column is not supplied here, and
        /// FindFrontEndReprocessed reads it back.
        /// </summary>
        private static readonly string SqlInsertReprocess = "INSERT INTO TBFRONTENDREPROCESS (FRONTENDID, USERNAME, REPROCESSDATE) VALUES ({0}FRONTENDID, {0}USERNAME, {0}REPROCESSDATE)";

        /// <summary>
        /// Records who reprocessed a front-end document and when. It follows the same pattern as
        /// the discard insert.
        /// </summary>
        public void InsertFrontEndReprocess(SELDERIXFrontEndReprocessVO reprocess)
        {
            string sql = string.Format(SqlInsertReprocess, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("FRONTENDID", reprocess.FrontEndDocument.Id);
            parameters.Add("USERNAME", reprocess.UserName);
            parameters.Add("REPROCESSDATE", reprocess.ReprocessDate);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Returns every correction whose parent document's EMISSIONDATE falls within the filter's
        /// dates. A document with several corrections appears once per correction. Only BeginDate
        /// and EndDate are used from the filter.
        /// </summary>
        public List<SELDERIXFrontEndCorrectionVO> FindFrontEndCorrections(SELDERIXFrontEndDocumentFilterVO filter)
        {
            string sql = @"SELECT FE.*, C.* 
                           FROM TBAVONFRONTEND FE, TBFRONTENDCORRECTIONS C
                           WHERE FE.ID = C.FRONTENDID AND   
                                 FE.EMISSIONDATE BETWEEN {0}STARTDATE AND {0}ENDDATE";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("STARTDATE", filter.BeginDate);
            parameters.Add("ENDDATE", filter.EndDate);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            List<SELDERIXFrontEndCorrectionVO> result = new List<SELDERIXFrontEndCorrectionVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SELDERIXFrontEndCorrectionVO corr = new SELDERIXFrontEndCorrectionVO();
                FillFrontEndCorrection(row, corr);

                result.Add(corr);
            }
            return result;
        }

        private static readonly string SqlFindDiscard = "SELECT FE.*, D.* FROM TBAVONFRONTEND FE, TBFRONTENDDISCARD D WHERE FE.ID = D.FRONTENDID AND\r\n                FE.EMISSIONDATE BETWEEN {0}STARTDATE AND {0}ENDDATE";

        /// <summary>
        /// Returns every discard whose parent document's EMISSIONDATE falls within the filter's
        /// dates. USERNAME and DISCARDDATE come from the discard row, and the rest of the row is
        /// mapped into the nested document.
        /// </summary>
        public List<SELDERIXFrontEndDiscardVO> FindFrontEndDiscards(SELDERIXFrontEndDocumentFilterVO filter)
        {
            string sql = string.Format(SqlFindDiscard, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("STARTDATE", filter.BeginDate);
            parameters.Add("ENDDATE", filter.EndDate);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            List<SELDERIXFrontEndDiscardVO> result = new List<SELDERIXFrontEndDiscardVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SELDERIXFrontEndDiscardVO discard = new SELDERIXFrontEndDiscardVO();
                discard.Username = Convert.ToString(row["USERNAME"]);
                discard.DiscardDate = Convert.ToDateTime(row["DISCARDDATE"]);

                discard.FrontEndDocument = new SELDERIXFrontEndDocumentVO();
                FillFrontEndDocument(row, discard.FrontEndDocument);

                result.Add(discard);
            }
            return result;
        }

        private static readonly string SqlFindReprocess = "SELECT FE.*, R.* FROM TBAVONFRONTEND FE, TBFRONTENDREPROCESS R WHERE FE.ID = R.FRONTENDID AND\r\n                FE.EMISSIONDATE BETWEEN {0}STARTDATE AND {0}ENDDATE";

        /// <summary>
        /// Returns every reprocess record for documents emitted within the filter's dates. The
        /// reprocess row supplies Id, ReprocessDate and UserName, and the joined front-end columns
        /// fill the nested document.
        /// </summary>
        public List<SELDERIXFrontEndReprocessVO> FindFrontEndReprocessed(SELDERIXFrontEndDocumentFilterVO filter)
        {
            string sql = string.Format(SqlFindReprocess, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("STARTDATE", filter.BeginDate);
            parameters.Add("ENDDATE", filter.EndDate);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            List<SELDERIXFrontEndReprocessVO> result = new List<SELDERIXFrontEndReprocessVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SELDERIXFrontEndReprocessVO reprocess = new SELDERIXFrontEndReprocessVO();
                reprocess.Id = Convert.ToInt64(row["REPROCESSID"]);
                reprocess.ReprocessDate = Convert.ToDateTime(row["REPROCESSDATE"]);
                reprocess.FrontEndDocument = new SELDERIXFrontEndDocumentVO();
                reprocess.UserName = Convert.ToString(row["USERNAME"]);
                FillFrontEndDocument(row, reprocess.FrontEndDocument);
                result.Add(reprocess);
            }
            return result;
        }

        public void RemoveFrontEndDocumentByOriginalProcessId(List<long> processIds)
        {
            // Order matters. Reprocess, discard and correction rows are found through their parent's
            // ORIGINALPROCESSID, so they must be deleted while the parent rows still exist, and
            // the parents go last. The ids are written into the SQL as a comma-separated list.
            string Ids = string.Join(",", processIds);

            RemoveFrontEndReprocess(Ids);
            RemoveFrontEndDiscart(Ids);
            RemoveFrontEndCorrections(Ids);

            string sql = "DELETE FROM TBAVONFRONTEND WHERE ORIGINALPROCESSID IN (" + Ids + ")";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, false);
        }

        /// <summary>
        /// Deletes reprocess rows whose FRONTENDID belongs to a front-end row with one of the
        /// listed ORIGINALPROCESSIDs. The subquery only works while those parent rows still exist.
        /// </summary>
        private void RemoveFrontEndReprocess(string Ids)
        {
            string sql = "DELETE FROM TBFRONTENDREPROCESS WHERE FRONTENDID IN (SELECT ID FROM TBAVONFRONTEND WHERE ORIGINALPROCESSID IN (" + Ids + "))";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, false);
        }

        /// <summary>
        /// Deletes the correction rows of the front-end rows with the listed ORIGINALPROCESSIDs. It
        /// uses the same subquery as the reprocess and discard removers.
        /// </summary>
        private void RemoveFrontEndCorrections(string Ids)
        {
            string sql = "DELETE FROM TBFRONTENDCORRECTIONS WHERE FRONTENDID IN (SELECT ID FROM TBAVONFRONTEND WHERE ORIGINALPROCESSID IN (" + Ids + "))";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, false);
        }

        /// <summary>
        /// Deletes the discard rows tied to the listed ORIGINALPROCESSIDs through their parent
        /// front-end rows.
        /// </summary>
        private void RemoveFrontEndDiscart(string Ids)
        {
            string sql = "DELETE FROM TBFRONTENDDISCARD WHERE FRONTENDID IN (SELECT ID FROM TBAVONFRONTEND WHERE ORIGINALPROCESSID IN (" + Ids + "))";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, false);
        }

        /// <summary>
        /// Consumes a token stored in USERENCRYPTID for the user with this CNPJORCPF by clearing
        /// it. It returns true only if exactly one row changed. A second call with the same token
        /// finds no match and returns false.
        /// </summary>
        public bool ProcessToken(string cpfcpnj, string token)
        {
            string sql = string.Format("UPDATE TBUSERCACHE SET USERENCRYPTID = '' WHERE CNPJORCPF = {0}CNPJORCPF AND USERENCRYPTID = {0}TOKEN", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add(dbProvider.CreateParameter("CNPJORCPF", cpfcpnj, ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("TOKEN", token, ParameterDirection.Input, DbType.String));

            int res = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

            return res == 1;
        }

        /// <summary>
        /// Retorna a lista de cstats fixa de tratamento
        /// </summary>
        /// <returns></returns>
        public List<FixableCstatVO> FindAllFixableCstats()
        {
            // Loads the fixable cStat list as Id and text pairs, ordered by CSTAT.
            List<FixableCstatVO> result = new List<FixableCstatVO>();

            string sql = "SELECT DISTINCT CSTAT, ID FROM TBFRONTENDFIXABLECSTATS ORDER BY CSTAT ASC";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                FixableCstatVO fixableCstat = new FixableCstatVO() { Id = Convert.ToInt32(row["ID"]), FixableCstat = row["CSTAT"].ToString() };
                result.Add(fixableCstat);
            }
            return result;
        }

        /// <summary>
        /// Insere os cstats fixos de tratamento
        /// </summary>
        /// <returns></returns>
        public void InsertFixableCstats(List<int> cStats)
        {
            // Runs one INSERT per value, all inside the current transaction. An empty list
            // executes nothing.
            string sql = "INSERT INTO TBFRONTENDFIXABLECSTATS (CSTAT) VALUES ({0}CSTAT)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            foreach (int cStat in cStats)
            {
                // A new parameter collection is built on each pass. Reusing one would add a second
                // CSTAT parameter to the same collection.
                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
                parameters.Add("CSTAT", cStat);

                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
            }

        }

        /// <summary>
        /// Remove os cstats fixos de tratamento
        /// </summary>
        /// <returns></returns>
        public void RemoveFixableCstats(List<int> cStats)
        {
            // Deletes by value, one statement per cStat. Any rows sharing that CSTAT are all
            // removed, and a value with no rows is skipped without error.
            string sql = "DELETE FROM TBFRONTENDFIXABLECSTATS WHERE CSTAT = {0}CSTAT";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            foreach (int cStat in cStats)
            {
                // The parameter collection is rebuilt per value for the same reason as in
                // InsertFixableCstats.
                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
                parameters.Add("CSTAT", cStat);

                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
            }
        }

    }
}
