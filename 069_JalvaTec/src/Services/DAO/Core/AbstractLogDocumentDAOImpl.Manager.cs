/*
 * Builds and runs the SQL behind the document manager and corrections screens of the log-document
 * DAO, returning counts, mapped page lists and the IDs of cancelled documents. Each query method
 * gets its WHERE text from MountWhereClause, adds a status join written per provider (a
 * FIRST_VALUE subquery for Oracle, TOP(1) for the others), puts the parameter prefix into the text
 * with string.Format and runs it through DataBaseHelper on the instance's shared dbConnection and
 * dbTransaction. When the filter carries a key list, its lines are parsed into a temporary key
 * table that a join matches against, so CreateTemporaryTable, then InsertDataTemporayTable, must
 * run on that connection before the main query. MountResultForSqlDataSet turns the rows into VOs,
 * gives each a correction type, and applies the key-list or DocKey filter.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO
    {
        /// <summary>
        /// Consulta os documentos cancelados do monitor de documentos
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public List<Int64> FindCancelledDocuments(LogDocumentMonitorFilterVO filter, string kind)
        {
            // IDs are collected job by job in the order of filter.Jobs; nothing removes an ID that
            // a later job's query returns again.
            List<Int64> result = new List<Int64>();
            var sqlSelect = string.Empty;
            // Substituted as {1}, this picks the column the date range is tested on: the
            // document's emission date when UseEmissionDate is set, otherwise the process start
            // date.
            var dateReference = filter.UseEmissionDate ? "LD.EMISSIONDATE" : "P.STARTDATE";

            // Only the exact, case-sensitive "Pendentes" selects processes with PROCESSSTATUS 0;
            // any other value, in any casing, takes the status-table query that requires a status
            // row of KIND 2. A null kind throws NullReferenceException here.
            if (kind.Equals("Pendentes"))
            {
                // {0} becomes the provider's parameter prefix, so {0}JOBID, {0}BEGINDATE and
                // {0}ENDDATE turn into the named parameters bound below.
                sqlSelect = @"SELECT DISTINCT P.LOGDOCID FROM TBPROCESS P INNER JOIN TBLOGDOCUMENT LD ON LD.LOGDOCID = P.LOGDOCID
						WHERE (P.KIND = 4 OR P.KIND = 15 OR P.KIND = 24 OR P.KIND = 34) AND P.PROCESSSTATUS = 0 AND P.JOBID = {0}JOBID AND {1} BETWEEN {0}BEGINDATE AND {0}ENDDATE";
            }
            else
            {
                sqlSelect = @"SELECT DISTINCT LGS.LOGDOCID FROM TBLOGDOCUMENTSTATUS LGS INNER JOIN TBPROCESS P ON P.LOGDOCID = LGS.LOGDOCID
						INNER JOIN TBLOGDOCUMENT LD ON LD.LOGDOCID = LGS.LOGDOCID WHERE P.JOBID = {0}JOBID AND (P.KIND = 4 OR P.KIND = 15 OR P.KIND = 24 OR P.KIND = 34)
						AND LGS.KIND = 2 AND {1} BETWEEN {0}BEGINDATE AND {0}ENDDATE";
            }
            // One query runs per job; an empty Jobs list returns an empty result without touching
            // the database.
            foreach(long jobid in filter.Jobs)
            {
                var finalSelect = string.Format(sqlSelect, dbProvider.DBParameterPrefix(), dateReference);

                // A new parameter set is built for each job, binding that job's id together with
                // the same begin and end dates.
                var dataBaseParameters = new DataBaseParameters();
                dataBaseParameters.Add(dbProvider.CreateParameter("JOBID", jobid, ParameterDirection.Input, DbType.Int64));
                dataBaseParameters.Add(dbProvider.CreateParameter("BEGINDATE", filter.BeginDate, ParameterDirection.Input, DbType.DateTime));
                dataBaseParameters.Add(dbProvider.CreateParameter("ENDDATE", filter.EndDate, ParameterDirection.Input, DbType.DateTime));

                // The command timeout argument is 600. Only the first table of the returned
                // DataSet is read.
                var ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, finalSelect, dataBaseParameters, 600);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                   result.Add(Convert.ToInt64(dr["LOGDOCID"]));
                }
            }
            return result;
        }

        /// <summary>
        /// Counts manager rows with the same status join, key-list join and WHERE text that
        /// FindAllLogDocumentManager builds, wrapped in a COUNT over TBLOGDOCUMENT joined to
        /// TBNDDJOB.
        /// </summary>
        public virtual int CountAllLogDocumentManager(ProcessManagerFilterVO filter)
        {
            string[] lines = Array.Empty<string>();
            var dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string join = string.Empty;
            //has status OnlyCurrentStatus or new way for agent of interoperability
            if (filter.OnlyCurrentStatus && filter.Status != (int)LogDocumentStatusEnum.Colded
                && filter.Status != (int)LogDocumentStatusEnum.EntryColded)
            {
                // Both branches join the status row with the highest LOGDOCSTATUSID of the
                // requested kind: Oracle through DISTINCT FIRST_VALUE ordered descending, other
                // providers through TOP(1) ordered descending. A document without any status of
                // that kind drops out of the inner join, and one with several such rows is still
                // counted once. The Colded and EntryColded statuses skip this join.
                if (DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorOracleProvider)
                    join = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select DISTINCT First_Value(LOGDOCSTATUSID) " +
                           "OVER (ORDER BY LOGDOCSTATUSID DESC) " +
                           "from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = " + filter.Status.ToString() + ") ";
                else
                    join = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select TOP(1) LOGDOCSTATUSID " +
                       "from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = " + filter.Status.ToString() + " order by LOGDOCSTATUSID DESC) ";
            }

            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                // Splitting on both CR and LF with empty entries removed accepts CRLF, LF or
                // blank-line separated keys; each remaining line is parsed by position in
                // InsertDataTemporayTable.
                lines = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                join += CreateJoinKeyList();
            }

            // The last argument false is what FindAllLogDocumentManager also passes; the
            // corrections methods pass true.
            string where = MountWhereClause(filter, dataBaseParameters, filter.User.JobIdList, false);
            const string sqlTmp = "Select COUNT(DOC.LOGDOCID) FROM TBLOGDOCUMENT DOC\r\n                     JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID {1}\r\n                     WHERE (1 = 1) {0}";

            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                CreateTemporaryTable();
                InsertDataTemporayTable(lines);
            }

            string sql = string.Format(string.Format(sqlTmp, where, join), dbProvider.DBParameterPrefix());
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, dataBaseParameters);

            // A null scalar gives 0; any other value goes through Convert.ToInt32.
            return result != null ? Convert.ToInt32(result) : 0;
        }

        /// <summary>
        /// Returns an inner-join fragment against the key table, named #TempKeys (a session
        /// temporary table) for SQL Server and TempKeys for every other provider. A document is
        /// kept only when all seven columns match a key row: the three emitter CNPJ parts, document
        /// number, series, emission type and model.
        /// </summary>
        static protected string CreateJoinKeyList()
        {
            string nameTable = (DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorSqlServerProvider) ? "#TempKeys" : "TempKeys";
            string TmpJoin = $@" JOIN {nameTable} TK ON (
                                    DOC.CNPJEMITBASE   = TK.CNPJEMITBASE
                                    AND DOC.CNPJEMITORDEM = TK.CNPJEMITORDEM
                                    AND DOC.CNPJEMITDV   = TK.CNPJEMITDV
                                    AND DOC.DOCUMENTNUMBER = TK.DOCUMENTNUMBER
                                    AND DOC.SERIE          = TK.SERIE
                                    AND DOC.EMISSIONTYPE   = TK.EMISSIONTYPE
                                    AND DOC.MODEL          = TK.MODEL
                                ) ";

            return TmpJoin;
        }

        /// <summary>
        /// Turns every key line into one tuple of a single multi-row INSERT, reading fixed
        /// positions: offsets 6–19 for the CNPJ, 20–21 model, 22–24 series, 25–33 document number
        /// and 34 emission type. A line shorter than 35 characters throws
        /// ArgumentOutOfRangeException, and non-numeric text in a numeric slice throws
        /// FormatException.
        /// </summary>
        public virtual void InsertDataTemporayTable(string[] lines)
        {
            StringBuilder sb = new StringBuilder();
            // The target table here is always #TempKeys, whatever the provider.
            sb.Append("INSERT INTO #TempKeys (DOCUMENTNUMBER, SERIE, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) VALUES ");

            bool primeiro = true;
            foreach (var line in lines)
            {
                // Worked trace: if offsets 22–24 hold "001", serie becomes 1 and is written as 1,
                // with its leading zeros gone; the other numeric slices behave the same way.
                int model = Convert.ToInt32(line.Substring(20, 2));
                int serie = Convert.ToInt32(line.Substring(22, 3));
                long numeroNota = Convert.ToInt64(line.Substring(25, 9));
                int emissionType = Convert.ToInt32(line.Substring(34, 1));
                // The 14-character CNPJ slice is handed to HelperXml.GetParamsCNPJAlfa. When it
                // returns null or a part has no value, that column gets the literal SQL NULL.
                var cnpj = HelperXml.GetParamsCNPJAlfa((line.Substring(6, 14)));
                // cnpj?.CnpjBase.HasValue is null when cnpj is null, and null != true holds, so a
                // null cnpj also yields "NULL".
                var CnpjBase = cnpj?.CnpjBase.HasValue != true ? "NULL" : cnpj?.CnpjBase.Value.ToString();
                var CnpjOrdem = cnpj?.CnpjOrdem.HasValue != true ? "NULL" : cnpj?.CnpjOrdem.Value.ToString();
                // The check digit goes through Convert.ToInt32 before ToString, so the column
                // receives it as an integer literal.
                var CnpjVd = cnpj?.CnpjDv.HasValue != true ? "NULL" : Convert.ToInt32(cnpj?.CnpjDv.Value).ToString();

                // A comma goes before every tuple but the first, producing "(...),(...)" with no
                // trailing comma.
                if (!primeiro)
                    sb.Append(",");

                // Monta os valores no formato (DOCUMENTNUMBER, SERIE, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV)
                sb.Append($"({numeroNota}, {serie}, {emissionType}, {model}, {CnpjBase}, {CnpjOrdem}, {CnpjVd})");

                primeiro = false; // A partir do primeiro valor, define para false
            }

            if (sb.Length > 0)
            {
                var sql = sb.ToString();
                object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
            }
        }

        /// <summary>
        /// Creates the key table for two providers: a # temporary table on SQL Server and a TEMP
        /// table WITH NO LOG on Informix. No statement runs for any other provider, Oracle
        /// included, so there the TempKeys table named by the join must already be reachable on the
        /// connection.
        /// </summary>
        protected void CreateTemporaryTable()
        {
            var createTempTable = string.Empty;

            if (DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorSqlServerProvider)
            {
                // The column widths fit the parsed slices: the 9-digit number tops out at
                // 999,999,999, below the INT limit of 2,147,483,647; SERIE holds three digits;
                // MODEL and EMISSIONTYPE hold at most two digits, within TINYINT's 0–255.
                createTempTable = @"CREATE TABLE #TempKeys (
                                                        DOCUMENTNUMBER INT, 
                                                        SERIE SMALLINT,
                                                        EMISSIONTYPE TINYINT,
                                                        MODEL        TINYINT,
                                                        CNPJEMITBASE BIGINT,
                                                        CNPJEMITORDEM INT,
                                                        CNPJEMITDV   TINYINT)";
                object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, createTempTable);
            }
            else
                if (DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorInformixProvider)
            {
                createTempTable = @"CREATE TEMP TABLE TempKeys(
                                                            DOCUMENTNUMBER INTEGER,
                                                            SERIE          SMALLINT,
                                                            EMISSIONTYPE   SMALLINT,
                                                            MODEL          SMALLINT,
                                                            CNPJEMITBASE   INT8,
                                                            CNPJEMITORDEM  INTEGER,
                                                            CNPJEMITDV     SMALLINT
                                                        ) WITH NO LOG";
                DataSet dsa = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, createTempTable);
            }
        }

		/// <summary>
		/// Counts correction candidates. Unlike the manager count, the status join is always added
		/// here, so only documents having a status row of kind Rejected or SchemaFail are counted,
		/// joined through the newest such row.
		/// </summary>
		public virtual int CountAllLogDocumentCorrections(ProcessManagerFilterVO filter)
        {
            var dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			string join = string.Empty;
			string tmpSql = string.Empty;

            // Passing true selects the corrections variant of the WHERE text built by
            // MountWhereClause.
            string where = MountWhereClause(filter, dataBaseParameters, filter.User.JobIdList, true);
            // All applies no correction-status filter, and Unprocessed means the column IS
            // NULL. Any other value is matched by equality.
            if (filter.CorrectionStatus != (int)LogDocumentCorrectionStatusEnum.All && filter.CorrectionStatus != (int)LogDocumentCorrectionStatusEnum.Unprocessed)
                where = where + " AND DOC.CORRECTIONSTATUS = " + filter.CorrectionStatus.ToString();
            else
                if (filter.CorrectionStatus == (int)LogDocumentCorrectionStatusEnum.Unprocessed)
                where += " AND DOC.CORRECTIONSTATUS IS NULL ";


            // The KIND list holds the numbers GetHashCode returns for Rejected and SchemaFail,
            // concatenated straight into the SQL text.
            if (DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorOracleProvider)
            {
                join = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select DISTINCT First_Value(LOGDOCSTATUSID) " +
                                "OVER (ORDER BY LOGDOCSTATUSID DESC) " +
                                "from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND IN (" + LogDocumentStatusEnum.Rejected.GetHashCode().ToString() + "," + LogDocumentStatusEnum.SchemaFail.GetHashCode().ToString() + ")) ";
                // Passes an empty sort and true as the last argument, where
                // FindAllLogDocumentCorrections passes its sort and false.
                tmpSql = MountSqlCorrectionsForConnectorOracle(string.Empty, where, join, true);
            }
            else
            {
                join = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select TOP(1) LOGDOCSTATUSID " +
                        "from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND IN (" + LogDocumentStatusEnum.Rejected.GetHashCode().ToString() + "," + LogDocumentStatusEnum.SchemaFail.GetHashCode().ToString() + ") order by LOGDOCSTATUSID DESC) ";
                tmpSql = MountSqlCorrectionsForConnectorSqlServer(string.Empty, where, SortingCommandFinal(filter.ListSorting), join, true);
            }

            // A single Format is enough here because the text from MountSqlCorrections… already
            // holds the WHERE and join, leaving only the {0} prefix placeholders.
            string sql = string.Format(tmpSql, dbProvider.DBParameterPrefix());
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text,sql, dataBaseParameters);

            // As in the manager count, a null scalar becomes 0.
            return result != null ? Convert.ToInt32(result) : 0;
        }

        /// <summary>
        /// Returns one page of manager rows. CURRENTPAGE and PAGESIZE are bound as parameters for
        /// the paging text that MountSqlForConnectorOracle or MountSqlForConnectorSqlServer
        /// produces.
        /// </summary>
        public virtual List<LogDocumentManagerVO> FindAllLogDocumentManager(ProcessManagerFilterVO filter)
        {
            string sql = string.Empty;
            var dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            dataBaseParameters.Add(dbProvider.CreateParameter("CURRENTPAGE", filter.CurrentPage,
                                   ParameterDirection.Input, DbType.Int32));
            dataBaseParameters.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize,
                                   ParameterDirection.Input, DbType.Int32));
            // SortingCommand is used only on the non-Oracle path; Oracle receives only
            // SortingCommandFinal.
            string sortingCommand = SortingCommand(filter.ListSorting);
            string where = MountWhereClause(filter, dataBaseParameters, filter.User.JobIdList, false);
            string join = string.Empty;
            string[] lines = Array.Empty<string>();

            if (DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorOracleProvider)
            {
                //has status OnlyCurrentStatus or new way for agent of interoperability
                if (filter.OnlyCurrentStatus && filter.Status != (int)LogDocumentStatusEnum.Colded
                && filter.Status != (int)LogDocumentStatusEnum.EntryColded)
                    join = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select DISTINCT First_Value(LOGDOCSTATUSID) " +
                            "OVER (ORDER BY LOGDOCSTATUSID DESC) " +
                            "from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = " + filter.Status.ToString() + ") ";

                // The key-list handling repeats in both provider branches because each branch
                // assigns join separately before building its SQL.
                if (!string.IsNullOrWhiteSpace(filter.KeyList))
                {
                    lines = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    join += CreateJoinKeyList();
                }

                sql = MountSqlForConnectorOracle(SortingCommandFinal(filter.ListSorting), where, join);
            }
            else
            {
                //has status OnlyCurrentStatus or new way for agent of interoperability
                if (filter.OnlyCurrentStatus && filter.Status != (int)LogDocumentStatusEnum.Colded
                && filter.Status != (int)LogDocumentStatusEnum.EntryColded)
                    join = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select TOP(1) LOGDOCSTATUSID " +
                        "from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = " + filter.Status.ToString() + " order by LOGDOCSTATUSID DESC) ";

                if (!string.IsNullOrWhiteSpace(filter.KeyList))
                {
                    lines = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    join += CreateJoinKeyList();
                }

                sql = MountSqlForConnectorSqlServer(sortingCommand, where, SortingCommandFinal(filter.ListSorting), join);
            }

            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                CreateTemporaryTable();
                InsertDataTemporayTable(lines);
            }

            string finalSql = string.Format(sql, dbProvider.DBParameterPrefix());
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, finalSql, dataBaseParameters);
            // false keeps every row regardless of correction type, then applies the key-list or
            // DocKey filter inside MountResultForSqlDataSet.
            return MountResultForSqlDataSet(ds, filter, false);
        }        

        /// <summary>
        /// Returns correction rows. Its status join restricts to the newest Rejected or SchemaFail
        /// status row and is added only when OnlyCurrentStatus is set and the status is neither
        /// Colded nor EntryColded.
        /// </summary>
        public virtual List<LogDocumentManagerVO> FindAllLogDocumentCorrections(ProcessManagerFilterVO filter)
        {
            var sql = string.Empty;
            var dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            dataBaseParameters.Add(dbProvider.CreateParameter("CURRENTPAGE", filter.CurrentPage,
                                   ParameterDirection.Input, DbType.Int32));
            dataBaseParameters.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize,
                                   ParameterDirection.Input, DbType.Int32));
            string sortingCommand = SortingCommand(filter.ListSorting);
            string where = MountWhereClause(filter, dataBaseParameters, filter.User.JobIdList, true);
            string join = string.Empty;
            // Same correction-status rule as the count: All adds nothing, Unprocessed adds IS
            // NULL, and any other value adds an equality test.
            if (filter.CorrectionStatus != (int)LogDocumentCorrectionStatusEnum.All && filter.CorrectionStatus != (int)LogDocumentCorrectionStatusEnum.Unprocessed)
            {
                where = where + string.Format(" AND DOC.CORRECTIONSTATUS = {0} ", filter.CorrectionStatus);
            }
            else if (filter.CorrectionStatus == (int)LogDocumentCorrectionStatusEnum.Unprocessed)
            {
                where = where + string.Format(" AND DOC.CORRECTIONSTATUS IS NULL ");
            }

            if (DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorOracleProvider)
            {
                //has status OnlyCurrentStatus or new way for agent of interoperability
                if (filter.OnlyCurrentStatus && filter.Status != (int)LogDocumentStatusEnum.Colded
                    && filter.Status != (int)LogDocumentStatusEnum.EntryColded)
                    join = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select DISTINCT First_Value(LOGDOCSTATUSID) " +
                        "OVER (ORDER BY LOGDOCSTATUSID DESC) " +
                        "from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND IN (" + LogDocumentStatusEnum.Rejected.GetHashCode().ToString() + "," + LogDocumentStatusEnum.SchemaFail.GetHashCode().ToString() + ")) ";

                sql = MountSqlCorrectionsForConnectorOracle(SortingCommandFinal(filter.ListSorting), where, join, false);
            }
            else
            {
                //has status OnlyCurrentStatus or new way for agent of interoperability
                if (filter.OnlyCurrentStatus && filter.Status != (int)LogDocumentStatusEnum.Colded
                    && filter.Status != (int)LogDocumentStatusEnum.EntryColded)
                    join = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select TOP(1) LOGDOCSTATUSID " +
                        "from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND IN (" + LogDocumentStatusEnum.Rejected.GetHashCode().ToString() + "," + LogDocumentStatusEnum.SchemaFail.GetHashCode().ToString() + ") order by LOGDOCSTATUSID DESC) ";

                sql = MountSqlCorrectionsForConnectorSqlServer(sortingCommand, where, SortingCommandFinal(filter.ListSorting), join, false);
            }

            string finalSql = string.Format(sql, dbProvider.DBParameterPrefix());
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, finalSql, dataBaseParameters);

            // true drops every row whose computed correction type is still All.
            List<LogDocumentManagerVO> documents = MountResultForSqlDataSet(ds, filter, true);

            // CorrectionType narrows the mapped list in memory after the query; any other value,
            // including All, returns the list unchanged.
            switch (filter.CorrectionType)
            {
                case (int)LogDocumentCorrectionType.NFe:
                    return documents.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.NFe).ToList();
                case (int)LogDocumentCorrectionType.Cancel:
                    return documents.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.Cancel).ToList();
                case (int)LogDocumentCorrectionType.Nullify:
                    return documents.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.Nullify).ToList();
                case (int)LogDocumentCorrectionType.NFeCCe:
                    return documents.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.NFeCCe).ToList();
                default:
                    return documents;
            }
        }

        public virtual List<LogDocumentMonitorVO> FindAllLogDocumentCorrections(LogDocumentMonitorFilterVO filter)
        {
            throw new NotImplementedException("Consulta não implementada");
        }

        /// <summary>
        /// Maps the first table of the DataSet to VOs, one per row; every column read below must
        /// exist in the result set, otherwise the DataRow indexer throws ArgumentException. Only
        /// HAVENULLIFY is checked for before being read.
        /// </summary>
        protected List<LogDocumentManagerVO> MountResultForSqlDataSet(DataSet ds, ProcessManagerFilterVO filter, bool correction)
        {
            var result = new List<LogDocumentManagerVO>();
            System.Collections.Generic.HashSet<string> keyList = null;

            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                // The key set compares case-insensitively, so a key list typed in lower case still
                // matches stored access keys.
                keyList = new System.Collections.Generic.HashSet<string>(
                    filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries),
                    StringComparer.OrdinalIgnoreCase
                );
            }


            foreach (DataRow r in ds.Tables[0].Rows)
            {
                // Null columns fall back to fixed values: Kind to 38 when empty, LastManifestation
                // to 100, dates to DateTime.MinValue, and strings to null. Cold and Printed are
                // true whenever their column is non-null, whatever its value. A non-null
                // LASTREJECTION makes one FindMsgDescriptionByCode call for that row and also
                // requires REJECTIONKIND to be non-null, since Convert.ToInt32 throws
                // InvalidCastException on DBNull.
                var document = new LogDocumentManagerVO
                {
                    DocumentId = GetLong(r["LOGDOCID"]),
                    JobId = GetLong(r["JOBID"]),
                    Serie = Convert.ToString(r["SERIE"]),
                    DocumentStatus = GetInt(r["DOCUMENTSTATUS"]),
                    DocNumber = Convert.ToString(r["DOCUMENTNUMBER"]),
                    DocKey = Convert.ToString(r["ACCESSKEY"]),
                    Dest = Convert.ToString(r["DEST"]),
                    Kind = (LogDocumentStatusEnum)(!string.IsNullOrEmpty(Convert.ToString(r["KIND"])) ? Convert.ToInt32(r["KIND"]) : 38),
                    Cold = r["COLDED"] != null && !(r["COLDED"] is DBNull),
                    EmissionDate = r["EMISSIONDATE"] != null && !(r["EMISSIONDATE"] is DBNull) ? Convert.ToDateTime(r["EMISSIONDATE"]) : DateTime.MinValue,
                    LastInteraction = r["LASTINTERACTION"] != null && !(r["LASTINTERACTION"] is DBNull) ? Convert.ToDateTime(r["LASTINTERACTION"]) : DateTime.MinValue,
                    LastRejection = r["LASTREJECTION"] != null && !(r["LASTREJECTION"] is DBNull)
                        ? FindMsgDescriptionByCode(GetLong(r["LOGDOCID"]), GetInt(r["LASTREJECTION"]), (MessageFactoryType)Convert.ToInt32(r["REJECTIONKIND"]))
                        : null,
                    ErpControl = r["ERPCONTROL"] != null && !(r["ERPCONTROL"] is DBNull) ? r["ERPCONTROL"].ToString() : null,
                    EmitCNPJ = r["CNPJEMITSTR"] != null && !(r["CNPJEMITSTR"] is DBNull) ? r["CNPJEMITSTR"].ToString() : null,
                    LastRejectionCode = r["LASTREJECTION"] is DBNull ? 0 : GetInt(r["LASTREJECTION"]),
                    LastEventStatus = r["LASTEVENTSTATUS"] != null && !(r["LASTEVENTSTATUS"] is DBNull) ? r["LASTEVENTSTATUS"].ToString() : null,
                    Printed = r["PRINTED"] != null && !(r["PRINTED"] is DBNull),
                    LastManifestation = (JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum)(r["LASTMANIFESTATION"] != null && !(r["LASTMANIFESTATION"] is DBNull) ? Convert.ToInt32(r["LASTMANIFESTATION"]) : 100),
                    LogDocumentAdjustStatus = r["CORRECTIONSTATUS"] != null && !(r["CORRECTIONSTATUS"] is DBNull) ? (JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments.LogDocumentCorrectionStatusEnum?)Convert.ToInt32(r["CORRECTIONSTATUS"]) : (LogDocumentCorrectionStatusEnum?)null,
                    TotalValue = r["TOTALVALUE"] != null && !(r["TOTALVALUE"] is DBNull) ? Convert.ToString(r["TOTALVALUE"]) : null,
                    TotalValueDFe = r["TOTALVALUEDFE"] != null && !(r["TOTALVALUEDFE"] is DBNull) ? Convert.ToString(r["TOTALVALUEDFE"]) : null,
                    XPed = Convert.ToString(r["XPED"]),
                    DestName = Convert.ToString(r["DESTNAME"]),
                };
                // On the corrections screen a null LASTEVENTSTATUS falls back to
                // LASTEVENTSTATUSCCE, and that column must then be present in the result.
                if (correction)
                    document.LastEventStatus = r["LASTEVENTSTATUS"] != null && !(r["LASTEVENTSTATUS"] is DBNull)
                        ? r["LASTEVENTSTATUS"].ToString()
                        : (r["LASTEVENTSTATUSCCE"] != null && !(r["LASTEVENTSTATUSCCE"] is DBNull) ? r["LASTEVENTSTATUSCCE"].ToString() : null);
                // An empty or DBNull DPECEPEC leaves the property at its default value.
                if (!string.IsNullOrEmpty(Convert.ToString(r["DPECEPEC"])))
                    document.DPECEPEC = (LogDocumentStatusEnum)Convert.ToInt32(r["DPECEPEC"]);

                // The correction flags are read only when the query returned HAVENULLIFY. Without
                // that column no type is assigned, and on the corrections screen every row is then
                // dropped unless the VO already holds a type other than All.
                if (ds.Tables[0].Columns.Contains("HAVENULLIFY"))
                {
                    // Each flag is true only when its column is non-null and greater than zero.
                    var haveNullify = r["HAVENULLIFY"] != null && !(r["HAVENULLIFY"] is DBNull) && Convert.ToInt32(r["HAVENULLIFY"]) > 0;
                    var havenNFeSend = r["HAVENFESEND"] != null && !(r["HAVENFESEND"] is DBNull) && Convert.ToInt32(r["HAVENFESEND"]) > 0;
                    var haveNFeCCe = r["HAVENFECCE"] != null && !(r["HAVENFECCE"] is DBNull) && Convert.ToInt32(r["HAVENFECCE"]) > 0;

                    // The first matching branch wins, so order decides the type. Trace: an
                    // Authorized row with LastEventStatus null (null differs from "false") and no
                    // CCe is Cancel even when haveNullify is true. A Rejected row with an NFe send
                    // recorded skips the second branch and becomes Nullify, NFeCCe or NFe by the
                    // checks below. The comparison with "false" is exact and case-sensitive.
                    if (document.Kind == LogDocumentStatusEnum.Authorized && document.LastEventStatus != "false" && !haveNFeCCe)
                    {
                        document.LogDocumentCorrectionType = LogDocumentCorrectionType.Cancel;
                    }
                    else if (document.Kind == LogDocumentStatusEnum.Rejected && document.LastEventStatus != "false" && !havenNFeSend && !haveNFeCCe)
                    {
                        document.LogDocumentCorrectionType = LogDocumentCorrectionType.Cancel;
                    }
                    else if (haveNullify)
                    {
                        document.LogDocumentCorrectionType = LogDocumentCorrectionType.Nullify;
                    }
                    else if (haveNFeCCe)
                    {
                        document.LogDocumentCorrectionType = LogDocumentCorrectionType.NFeCCe;
                    }
                    else if (document.Kind.IsIn(LogDocumentStatusEnum.Rejected, LogDocumentStatusEnum.SpecificCStatForIntegration, LogDocumentStatusEnum.EPECPendingSync, LogDocumentStatusEnum.SchemaFail))
                    {
                        document.LogDocumentCorrectionType = LogDocumentCorrectionType.NFe;
                    }
                }

                if (correction)
                {
                    // Rows left at All are dropped here, which is how the corrections list keeps
                    // only rows that received a type.
                    if (document.LogDocumentCorrectionType != LogDocumentCorrectionType.All)
                        result.Add(document);
                }
                else
                {
                    // On the manager screen a key list takes precedence over DocKey. Key-list
                    // matches ignore case, while DocKey is compared exactly after
                    // RemoveDocumentKeyPrefix; with neither filter set every row is kept.
                    if (keyList != null)
                    {
                        if (keyList.Contains(document.DocKey)) { result.Add(document); }
                    }
                    else if (!string.IsNullOrEmpty(filter.DocKey))
                    {
                        if (document.DocKey == filter.DocKey.RemoveDocumentKeyPrefix())
                        {
                            result.Add(document);
                        }
                    }
                    else
                        result.Add(document);
                }
            }
            // Rows keep the order of the DataSet; only the filters above remove any.
            return result;
        }
    }
}
