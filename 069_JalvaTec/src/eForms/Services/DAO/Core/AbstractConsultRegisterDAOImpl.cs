/*
 * Stores and reads the results of registration consults in TBREGISTERCONSULT, and reads and
 * updates queued consult jobs in TBSEFAZREGISTERCONSULT. SaveConsultRegister splits one consult
 * response into one row per InfCad entry. CountAllConsultRegister and FindAllConsultRegister share
 * MountWhereClause, which adds parameters to the caller's collection and returns SQL fragments
 * that still hold {0} placeholders. The callers then replace those placeholders with the
 * provider's parameter prefix. GetPendingRegisterConsults and UpdateRegisterConsults form a
 * read-then-update pair keyed on STATUS and ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.ConsultRegister;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.RegisterConsult;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Every statement runs through the inherited dbConnection and dbTransaction, so all of them
    /// share whatever transaction the base class holds.
    /// </summary>
    public abstract class AbstractConsultRegisterDAOImpl : AbstractDAOImpl, IConsultRegisterDAO
    {
        public void SaveConsultRegister(RetConsultRegisterVO retConsultRegister, UserEntityDTO user)
        {           
            string sql = @"INSERT INTO TBREGISTERCONSULT (XNOME, CPFDEST, IE, STATUS, CONSULTDATE, USERNAME, DOCUMENTDATA, DOMAIN,
                                                          CNPJDESTSTR, CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV)
                            VALUES ({0}XNOME, {0}CPFDEST, {0}IE, {0}STATUS, {0}CONSULTDATE, {0}USERNAME, {0}DOCUMENTDATA, {0}DOMAIN,
                                    {0}CNPJDESTSTR, {0}CNPJDESTBASE, {0}CNPJDESTORDEM, {0}CNPJDESTDV)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            // Inserts one row per InfCad entry, and an empty list inserts nothing. CONSULTDATE,
            // USERNAME and DOMAIN repeat on every row of the same response.
            foreach (RetInfCadConsultRegisterVO item in retConsultRegister.InfCons.InfCad)
            {
                // A new collection is built for each row because every row reuses the same
                // parameter names.
                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
                parameters.Add("XNOME", item.XNome);
                // Padding restores leading zeros, so a 12-character "123456000199" becomes
                // "00123456000199". A null Cnpj stays null through ?. and skips the split.
                var CnpjDestStr = item.Cnpj?.PadLeft(14, '0');
                CNPJCPFAlfanumerico CnpjDestAlf = null;
                if (!string.IsNullOrWhiteSpace(CnpjDestStr))
                {
                    CnpjDestAlf = HelperXml.GetParamsCNPJAlfa(CnpjDestStr);
                }

                // long.Parse throws on an empty or non-numeric CPF. Storing it as a number drops
                // leading zeros, which FindAllConsultRegister restores by padding to 11 digits.
                if (item.Cpf != null)
                    parameters.Add("CPFDEST", long.Parse(item.Cpf));
                else
                    parameters.Add("CPFDEST", DBNull.Value);

                parameters.Add("IE", item.Ie);
                parameters.Add("STATUS", item.CSit);
                // DateTime.Parse uses the current culture and throws on text it cannot read. It is
                // parsed again for each item although the value never changes.
                parameters.Add("CONSULTDATE", DateTime.Parse(retConsultRegister.InfCons.DhCons));
                parameters.Add("USERNAME", user.UserName);
                parameters.Add("DOMAIN", user.Domain);
                
                // Clearing InfCad on the copy relies on Clone giving the copy its own list. A
                // shared list would change the collection this foreach is enumerating.
                var _retInfConsultRegister = (RetInfConsultRegisterVO)retConsultRegister.InfCons.Clone();
                _retInfConsultRegister.InfCad.Clear();
                _retInfConsultRegister.InfCad.Add(item);
                RetConsultRegisterVO _retConsultRegister = new RetConsultRegisterVO() { Versao = retConsultRegister.Versao, InfCons = _retInfConsultRegister };

                // DOCUMENTDATA holds the serialized single-entry response, UTF-8 compressed.
                // FindAllConsultRegister returns it as stored, so readers must decompress it.
                string data = CoreUtil.Serialize(_retConsultRegister);
                string compressedData = Compression.Compress(data, System.Text.Encoding.UTF8);
                parameters.Add("DOCUMENTDATA", compressedData);

                // CnpjDestAlf is only set when CnpjDestStr is non-blank. The null check also
                // covers GetParamsCNPJAlfa returning null. In that case all four CNPJ columns are
                // written as NULL.
                if (!string.IsNullOrWhiteSpace(CnpjDestStr) && CnpjDestAlf != null)
                {
                    parameters.Add("CNPJDESTSTR", CnpjDestStr);
                    // Each CNPJ part is nullable on its own, so any of the three columns can be
                    // NULL while CNPJDESTSTR is filled.
                    parameters.Add("CNPJDESTBASE", CnpjDestAlf.CnpjBase.HasValue ? (object)CnpjDestAlf.CnpjBase.Value : DBNull.Value);
                    parameters.Add("CNPJDESTORDEM", CnpjDestAlf.CnpjOrdem.HasValue ? (object)CnpjDestAlf.CnpjOrdem.Value : DBNull.Value);
                    parameters.Add("CNPJDESTDV", CnpjDestAlf.CnpjDv.HasValue ? (object)Convert.ToInt32(CnpjDestAlf.CnpjDv.Value) : DBNull.Value);
                }
                else
                {
                    parameters.Add("CNPJDESTSTR", DBNull.Value);
                    parameters.Add("CNPJDESTBASE", DBNull.Value);
                    parameters.Add("CNPJDESTORDEM", DBNull.Value);
                    parameters.Add("CNPJDESTDV", DBNull.Value);
                }

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            }
        }

        /// <summary>
        /// Uses the same filter as FindAllConsultRegister but no paging, so the total matches what
        /// the pages list.
        /// </summary>
        public int CountAllConsultRegister(ConsultRegisterFilterVO filterData)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            
            string sql = "SELECT COUNT(*) FROM TBREGISTERCONSULT WHERE (1 = 1) {0}";

            // MountWhereClause adds its parameters to this collection as a side effect, so the
            // collection must be passed before the query runs.
            var whereClause = MountWhereClause(filterData, parameters);

            // Two Format passes are needed. The first inserts the where clause, whose fragments
            // still contain {0}. The second turns those into the prefix, e.g. "AND CPFDEST =
            // {0}CPFDEST" becomes "AND CPFDEST = @CPFDEST" when the prefix is "@".
            sql = string.Format(sql, whereClause);

            string query = string.Format(sql, dbProvider.DBParameterPrefix());
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // A null scalar is reported as zero rows.
            return (result != null ? Convert.ToInt32(result) : 0);
        }

        public List<JalvaTec.eForms.Services.Business.ConsultRegister.ConsultRegisterVO> FindAllConsultRegister(ConsultRegisterFilterVO filterData)
        {
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            string query = GetConsultRegisterQuery(filterData, parameters);

            string sql = string.Format(query, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            List<JalvaTec.eForms.Services.Business.ConsultRegister.ConsultRegisterVO> consultRegisters = new List<JalvaTec.eForms.Services.Business.ConsultRegister.ConsultRegisterVO>();
                       
            // Convert.ToString turns DBNull into an empty string. A row without CNPJDESTSTR
            // therefore yields fourteen zeros, and one without CPFDEST yields eleven.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                consultRegisters.Add(new JalvaTec.eForms.Services.Business.ConsultRegister.ConsultRegisterVO()
                {
                    Id = GetLong(dr["ID"]),
                    Name = Convert.ToString(dr["XNOME"]),
                    CNPJ = Convert.ToString(dr["CNPJDESTSTR"]).PadLeft(14, '0'),
                    CPF = Convert.ToString(dr["CPFDEST"]).PadLeft(11, '0'),
                    IE = Convert.ToString(dr["IE"]),
                    DocumentData = Convert.ToString(dr["DOCUMENTDATA"]),
                    Status = (ConsultRegisterStatusEnum)Convert.ToInt32(dr["STATUS"]),
                    ConsultDate = dr["CONSULTDATE"] == null || dr["CONSULTDATE"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(dr["CONSULTDATE"]),
                    User = dr["USERNAME"] == null || dr["USERNAME"] is DBNull ? null : Convert.ToString(dr["USERNAME"]),
                    Domain = dr["DOMAIN"] == null || dr["DOMAIN"] is DBNull ? null : Convert.ToString(dr["DOMAIN"])
                });
            }

            return consultRegisters;
        }

        /// <summary>
        /// Picks a paging query by provider type. In the template, {0} receives the ORDER BY, {1}
        /// the where clause and {2} the pagination.
        /// </summary>
        private string GetConsultRegisterQuery(ConsultRegisterFilterVO filterData, DataBaseParameters parameters)
        {
            string query = string.Empty;
            string pagination = string.Empty;

            string whereClause = MountWhereClause(filterData, parameters);
            if (DatabaseContext.Instance.Provider is ConnectorSqlServerProvider)
            {
                query = @"SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY {0}) AS ROWNUM,  
	                                ID, XNOME, CNPJDESTSTR, CPFDEST, IE, DOCUMENTDATA, STATUS, CONSULTDATE, DOMAIN, USERNAME
                                FROM TBREGISTERCONSULT WHERE (1 = 1) {1}) AS TABLERESULT {2}";

                // Keeps rows strictly between the bounds. For page 3 of size 20 that is ROWNUM >
                // 40 and < 61, i.e. rows 41 to 60.
                pagination = " WHERE ROWNUM > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND ROWNUM < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";
            }
            else if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
            {
                // The innermost select orders the rows and the middle one numbers them with
                // rownum. The outer filter on LINHA is needed because Oracle assigns rownum as
                // rows are returned, so "rownum > n" cannot be tested at the same level.
                query = @"Select * From( select rownum as LINHA, ID, XNOME, CNPJDESTSTR, CPFDEST, IE, DOCUMENTDATA, STATUS, CONSULTDATE, DOMAIN, USERNAME from 
                                        (select ID, XNOME, CNPJDESTSTR, CPFDEST, IE, DOCUMENTDATA, STATUS, CONSULTDATE, DOMAIN, USERNAME FROM TBREGISTERCONSULT 
                                            WHERE (1 = 1) {1} order by {0})) {2} ";

                pagination = " WHERE LINHA > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND LINHA < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";
            }
            else
            {
                // Any provider other than SQL Server or Oracle gets SKIP/FIRST with the numbers
                // written into the text, e.g. page 1 of size 20 gives "SKIP 0 FIRST 20".
                query = @"SELECT {2} * FROM ( select ID, XNOME, CNPJDESTSTR, CPFDEST, IE, DOCUMENTDATA, STATUS, CONSULTDATE, DOMAIN, USERNAME FROM TBREGISTERCONSULT
                        WHERE (1 = 1) {1} order by {0})";
                pagination = "SKIP " + ((filterData.CurrentPage - 1) * filterData.PageSize).ToString() + " FIRST " + filterData.PageSize.ToString();
            }
            // CURRENTPAGE and PAGESIZE are bound for every provider except Informix. For Informix
            // the values are already inlined in the text.
            if (!(DatabaseContext.Instance.Provider is ConnectorInformixProvider))
            {
                parameters.Add("CURRENTPAGE", filterData.CurrentPage);
                parameters.Add("PAGESIZE", filterData.PageSize);
            }

            string orderByClause = MountOrderByClause(filterData.ListSorting);

            return string.Format(query, orderByClause, whereClause, pagination);
        }

        /// <summary>
        /// Only keys from the fixed switch reach the SQL text, matched case-insensitively. Unknown
        /// keys are dropped, and columns follow the dictionary's enumeration order. For example,
        /// {"Name":"desc","foo":"asc"} gives " XNOME DESC".
        /// </summary>
        private string MountOrderByClause(Dictionary<string, string> listSorting)
        {
            if (listSorting != null && listSorting.Count > 0)
            {
                List<string> orderByColumns = new List<string>();
                foreach (var sort in listSorting)
                {
                    string sortCol = string.Empty;
                    switch (sort.Key.ToLower())
                    {
                        case "name":
                            sortCol = " XNOME ";
                            break;
                        case "cnpjdest":
                            sortCol = " CNPJDESTSTR ";
                            break;
                        case "cpfdest":
                            sortCol = " CPFDEST ";
                            break;
                        case "status":
                            sortCol = " STATUS ";
                            break;
                        case "consultdate":
                            sortCol = " CONSULTDATE ";
                            break;
                    }

                    // Only "desc", ignoring case and surrounding spaces, sorts descending; any
                    // other value, including null, sorts ascending.
                    string direction = string.Equals(sort.Value?.Trim(), "desc", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";

                    if (!string.IsNullOrEmpty(sortCol))
                        orderByColumns.Add(sortCol + direction);

                }
                if (orderByColumns.Count > 0)
                    return string.Join(",", orderByColumns);
            }

            // Used when the dictionary is null or empty or has no recognized key.
            return " CONSULTDATE DESC ";
        }

        /// <summary>
        /// Each fragment starts with " AND " so it can follow "(1 = 1)". The date range is always
        /// applied with both ends inclusive, even when the dates are left at their defaults. A
        /// negative Situation means no status filter.
        /// </summary>
        private string MountWhereClause(ConsultRegisterFilterVO filterData, DataBaseParameters parameters)
        {
            string sql = string.Empty;
            if (!string.IsNullOrEmpty(filterData.CNPJDest))
            {
                sql += " AND " + CreateCNPJDestFilterWhere(filterData.CNPJDest, parameters);
            }

            if (!string.IsNullOrEmpty(filterData.CPFDest))
            {
                // The CPF filter is passed as a string but typed Int64, so it must be numeric.
                parameters.Add(dbProvider.CreateParameter("CPFDEST", filterData.CPFDest, ParameterDirection.Input, DbType.Int64));
                sql += " AND CPFDEST = {0}CPFDEST ";
            }

            parameters.Add(dbProvider.CreateParameter("STARTDATE", filterData.StartDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENDDATE", filterData.EndDate, ParameterDirection.Input, DbType.DateTime));
            sql += " AND CONSULTDATE >= {0}STARTDATE AND CONSULTDATE <= {0}ENDDATE ";

            if (filterData.Situation >= 0)
            {
                parameters.Add(dbProvider.CreateParameter("STATUS", filterData.Situation, ParameterDirection.Input, DbType.Int32));
                sql += " AND STATUS = {0}STATUS ";
            }

            return sql;
        }

        /// <summary>
        /// Matches on the three numeric CNPJ columns, not on CNPJDESTSTR, and returns an empty
        /// string for null or empty input. A missing part is bound as NULL, and in SQL "= NULL" is
        /// never true, so such a filter matches no row.
        /// </summary>
        protected string CreateCNPJDestFilterWhere(string cnpj, DataBaseParameters parameters)
        {
            if (String.IsNullOrEmpty(cnpj))
                return String.Empty;

            CNPJCPFAlfanumerico CnpjAlf = HelperXml.GetParamsCNPJAlfa(cnpj);
            parameters.Add(dbProvider.CreateParameter("CNPJDESTBASE", CnpjAlf.CnpjBase.HasValue ? (object)CnpjAlf.CnpjBase.Value : DBNull.Value, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("CNPJDESTORDEM", CnpjAlf.CnpjOrdem.HasValue ? (object)CnpjAlf.CnpjOrdem.Value : DBNull.Value, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("CNPJDESTDV", CnpjAlf.CnpjDv.HasValue ? (object)(int)CnpjAlf.CnpjDv.Value : DBNull.Value, ParameterDirection.Input, DbType.Int16));

            string sql = @"CNPJDESTBASE  = {0}CNPJDESTBASE 
                            AND CNPJDESTORDEM = {0}CNPJDESTORDEM 
                            AND CNPJDESTDV = {0}CNPJDESTDV";
            return sql;
        }

        /// <summary>
        /// Retorna todas as consultas não processadas em busca de informações da Sefaz para atualização dos cadastros
        /// </summary>
        /// <returns></returns>
        public List<RegisterConsultVO> GetPendingRegisterConsults()
        {
            List<RegisterConsultVO> list = new List<RegisterConsultVO>();

            // WITH (NOLOCK) is a SQL Server table hint. It reads without shared locks and may see
            // uncommitted rows.
            string sql = @"SELECT  
                                ID, JOBID, KINDFILIAL, UF, CNPJSTR, CPF, IE
                             FROM 
                                TBSEFAZREGISTERCONSULT WITH (NOLOCK)
                             WHERE
                                STATUS = {0}STATUS";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            // GetHashCode is used here to get the enum's numeric value stored in STATUS.
            DataBaseParameters parameters = new DataBaseParameters(dbProvider)
            {
                { "STATUS", RegisterConsultStatus.NotProcessed.GetHashCode() }
            };

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            foreach (DataRow dr in ds?.Tables[0].Rows)
            {
                RegisterConsultVO consult = new RegisterConsultVO();

                // The status is set directly because the query only returns NotProcessed rows.
                consult.Status = RegisterConsultStatus.NotProcessed;
                consult.Id = GetLong(dr["ID"]);
                consult.JobID = GetLong(dr["JOBID"]);
                consult.KindFilial = GetInt(dr["KINDFILIAL"]);
                consult.UF = GetInt(dr["UF"]);
                // CNPJSTR is padded back to 14 characters. CPF and IE keep NULL as a null long
                // instead of zero.
                consult.CnpjStr = dr["CNPJSTR"] == DBNull.Value ? null : dr["CNPJSTR"].ToString().PadLeft(14, '0');
                consult.Cpf = dr["CPF"] == DBNull.Value ? null : (long?)GetLong(dr["CPF"]);
                consult.IE = dr["IE"] == DBNull.Value ? null : (long?)GetLong(dr["IE"]);
                consult.Result = string.Empty;

                list.Add(consult);
            }

            return list;
        }

        /// <summary>
        /// Atualiza resultado de consultas da Sefaz
        /// </summary>
        /// <param name="consult"></param>
        public void UpdateRegisterConsults(RegisterConsultVO consult)
        {
            // Writes STATUS and RESULT for one ID. ExecuteNonQuery's return value is discarded, so
            // an unknown ID changes nothing and is not reported.
            string sql = @"UPDATE  
                                 TBSEFAZREGISTERCONSULT
                             SET
                                 STATUS = {0}STATUS,
                                 RESULT = {0}RESULT
                             WHERE
                                 ID = {0}ID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // The numeric value comes from GetHashCode, the same way GetPendingRegisterConsults
            // binds STATUS.
            parameters.Add("STATUS", consult.Status.GetHashCode());
            parameters.Add("RESULT", consult.Result);
            parameters.Add("ID", consult.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }
    }

}
