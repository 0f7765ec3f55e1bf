/*
 * Reads and writes the database-maintenance configuration and history for two kinds of work,
 * document cleaning (TBPARLIMDOCS, TBLOGLIMPDOCS, TBLOGMSGS) and index/statistics adjustment
 * (TBPARMANDB plus the index and statistics history tables). It also lists indexes, fragmentation
 * and statistics from the SQL Server catalog views. Each parameter table is read as a single TOP 1
 * row and mapped by a Fill method into a value object; provider-specific columns are read only
 * when the inherited provider is a SQLServerProvider. Index and statistic rows are flagged
 * Critical by merging the connector's critical tables with the cold tables found by
 * GetColdTableNames. Most queries run on the inherited connection and transaction, so they take
 * part in whatever transaction the caller opened.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAL.SQLServer;
using JalvaTec.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.DbCleaning;
using JalvaTec.eForms.VO.DbMaintenance;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Script generation, procedure installation and job scheduling are abstract here and belong to
    /// each derived class; the concrete members below share only the inherited connection,
    /// transaction and provider.
    /// </summary>
    public abstract class AbstractDbMaintenanceDAOImpl : AbstractDAOImpl, IDBMaintenanceDAO
    {
        public abstract bool CleaningProceduresExist();

        public abstract string GetCleaningProceduresScripts();

        public abstract void CreateCleaningProcedures();

        public abstract string GetCleaningUpdateScripts(DbCleaningParamsVO cleaningParams, string newVersion);

        public abstract void UpdateCleaningVersion();

        public abstract bool AdjustProceduresExist();

        public abstract void CreateAdjustProcedures();

        public abstract string GetAdjustProceduresScripts();

        public abstract void UpdateAjustVersion();

        public abstract string GetUpdateAdjustScripts(DbAdjustParamsVO parameters, string newVersion);

        public abstract void SchedulleNewJob(DbMaintenanceJobVO sched, string connectorUserName, JobTypeEnum jobType);

        public abstract void DeleteJob(string scheduleNam, string connectorUsere);

        public abstract List<DbMaintenanceJobVO> GetJobList(string connectorUser, JobTypeEnum jobType);

        public abstract string GetAddJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType);

        public abstract string GetDeleteJobScript(string jobName, string connectorUser);

        public abstract string GetUpdateJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType);

        public abstract bool JobNameExists(string jobName, string connectorUser);

        #region implement IDBMaintenanceDAO

        public string GetSqlServerEdition()
        {
            // @@version returns the full server description, with the edition name inside that
            // text, so callers get the whole string rather than a parsed edition.
            string strSql = "select @@version";
            object version = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql);

            return version.ToString();
        }

        public virtual DbCleaningParamsVO GetDbCleaningParams()
        {
            // TOP 1 without ORDER BY: if the table ever holds more than one row, which one comes
            // back is not defined, so RemoveDbCleaningParams before AddDbCleaningParams is what
            // keeps it to one row.
            string strSql = "SELECT TOP 1 * FROM TBPARLIMDOCS";
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            // No configured row yields null, not an empty object, so callers must test for null.
            if (dsResult.Tables[0].Rows.Count == 0) return null;

            return FillDbCleaningParameters(dsResult.Tables[0].Rows[0]);
        }

        protected DbCleaningParamsVO FillDbCleaningParameters(DataRow row)
        {
            var cleaningParams = new DbCleaningParamsVO();

            // BulkLogged, DirBkpTLog, LimTLog, NomJobTLog and TipLimTLog are read only for SQL
            // Server; on other providers they keep their type defaults.
            if (dbProvider is SQLServerProvider)
            {
                cleaningParams.BulkLogged = Convert.ToBoolean(row["BulkLogged"]);
                cleaningParams.DirBkpTLog = Convert.ToString(row["DirBkpTLog"]);
                cleaningParams.LimTLog = Convert.ToBoolean(row["LimTLog"]);
                cleaningParams.NomJobTLog = Convert.ToString(row["NomJobTLog"]);
                // Decodes the stored marker into a bool: NULL or any value other than "PROC" gives
                // true, "PROC" gives false. AddDbCleaningParams writes the inverse (true to NULL,
                // false to "PROC"), so a saved value reads back unchanged.
                cleaningParams.TipLimTLog = row["TipLimTLog"] is DBNull || Convert.ToString(row["TipLimTLog"]) != "PROC" ? true : false;
            }

            // These columns are converted without a DBNull check, so a NULL in any of them makes
            // Convert throw.
            cleaningParams.DiaVidDoc = Convert.ToInt32(row["DiaVidDoc"]);
            cleaningParams.PreserveRejecteds = Convert.ToBoolean(row["PreserveRejecteds"]);
            cleaningParams.QtdRegLimLoo = Convert.ToInt32(row["QtdRegLimLoo"]);
            cleaningParams.TotDiaExc = Convert.ToInt32(row["TotDiaExc"]);
            cleaningParams.Version = Convert.ToString(row["Version"]);

            return cleaningParams;
        }

        public virtual List<DbHistoryCleaningVO> GetCleaningExecutionHistory()
        {
            string strSql = "SELECT * FROM TBLOGLIMPDOCS ORDER BY IDLIMPDOCS DESC";

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
            // An empty log returns null here, whereas GetLastCleaningDetail returns an empty list
            // in the same case.
            if (dsResult.Tables[0].Rows.Count == 0) return null;

            List<DbHistoryCleaningVO> historyCleaning = new List<DbHistoryCleaningVO>();
            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                historyCleaning.Add(FillDbHistoryCleaning(row));
            }

            return historyCleaning;
        }

        public List<DbCleaningDetailVO> GetLastCleaningDetail()
        {
            var cleaningDetails = new List<DbCleaningDetailVO>();
            // Rows come back oldest first by IDLOGMSG, and every row in the table is read, not
            // only those of one cleaning run.
            string strSql = "SELECT * FROM TBLOGMSGS ORDER BY IDLOGMSG ASC";
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            if (dsResult.Tables[0].Rows.Count == 0) return cleaningDetails;

            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                cleaningDetails.Add(FillCleaningDetail(row));
            }

            return cleaningDetails;
        }

        private DbCleaningDetailVO FillCleaningDetail(DataRow row)
        {
            DbCleaningDetailVO detailVO = new DbCleaningDetailVO();
            // Column names are matched case-insensitively by DataRow, so the mixed casing here
            // still resolves.
            detailVO.IdLogMsg = Convert.ToInt64(row["IdLogMSg"]);
            detailVO.IdLogLimpDocs = Convert.ToInt64(row["IdLOGLIMPDOCS"]);
            detailVO.HoraLog = Convert.ToDateTime(row["HorLog"]);
            detailVO.TxtMsg = Convert.ToString(row["TxtMsg"]);

            return detailVO;
        }       

        protected DbHistoryCleaningVO FillDbHistoryCleaning(DataRow row)
        {
            DbHistoryCleaningVO historyCleaningParams = new DbHistoryCleaningVO();

            if (dbProvider is SQLServerProvider)
            {
                historyCleaningParams.BulkLogged = Convert.ToBoolean(row["BulkLogged"]);
                historyCleaningParams.LimTLog = Convert.ToBoolean(row["LimTLog"]);
            }

            // Only PreserveRejecteds, TotExcTbLogDocumentAction and HorFimLim tolerate NULL
            // (false, 0 and null); every other counter or date throws on NULL.
            historyCleaningParams.Id = Convert.ToInt64(row["IdLimpDocs"]);
            historyCleaningParams.HoraIniLim = Convert.ToDateTime(row["HorIniLim"]);
            historyCleaningParams.DiaVidDoc = Convert.ToInt32(row["DiaVidDoc"]);
            historyCleaningParams.TipLimTLog = Convert.ToString(row["TipLimTLog"]);
            historyCleaningParams.DirBkpTLog = Convert.ToString(row["DirBkpTLog"]);
            historyCleaningParams.NomjobTLog = Convert.ToString(row["NomjobTLog"]);
            historyCleaningParams.PreserveRejecteds = row["PreserveRejecteds"] is DBNull ? false : Convert.ToBoolean(row["PreserveRejecteds"]);
            historyCleaningParams.TotExcTbLogFilterDocument = Convert.ToInt64(row["TotExcTbLogFilterDocument"]);
            historyCleaningParams.TotExcTbProcess = Convert.ToInt64(row["TotExcTbProcess"]);
            historyCleaningParams.TotExcTbProcessData = Convert.ToInt64(row["TotExcTbProcessData"]);
            historyCleaningParams.TotLoopDocInvalidos = Convert.ToInt64(row["TotLoopDocInvalidos"]);
            historyCleaningParams.TotExcTbEvent = Convert.ToInt64(row["TotExcTbEvent"]);
            historyCleaningParams.TotExcTbProcessLots = Convert.ToInt64(row["TotExcTbProcessLots"]);
            historyCleaningParams.TotExcTbLots = Convert.ToInt64(row["TotExcTbLots"]);
            historyCleaningParams.TotExcTbLogDocumentPrinted = Convert.ToInt64(row["TotExcTbLogDocumentPrinted"]);
            historyCleaningParams.TotExcTbImpression = Convert.ToInt64(row["TotExcTbImpression"]);
            historyCleaningParams.TotExcTbRelatedDocument = Convert.ToInt64(row["TotExcTbRelatedDocument"]);
            historyCleaningParams.TotExcTbLogDocMessage = Convert.ToInt64(row["TotExcTbLogDocMessage"]);
            historyCleaningParams.TotExcTbLogDocumentAction = row["TotExcTbLogDocumentAction"] is DBNull ? 0 : Convert.ToInt64(row["TotExcTbLogDocumentAction"]);
            historyCleaningParams.TotExcTBENTRYDOCUMENT = Convert.ToInt64(row["TotExcTBENTRYDOCUMENT"]);
            historyCleaningParams.TotExcTbLogDocument = Convert.ToInt64(row["TotExcTbLogDocument"]);
            historyCleaningParams.TotExcTbLogDocumentStatus = Convert.ToInt64(row["TotExcTbLogDocumentStatus"]);
            historyCleaningParams.TotLoopDocumentos = Convert.ToInt64(row["TotLoopDocumentos"]);
            // HorFimLim is NULL while a cleaning run has not finished, so the end time is passed
            // through as a nullable DateTime.
            historyCleaningParams.SetHorFimLim(row["HorFimLim"] is DBNull ? null : (DateTime?)Convert.ToDateTime(row["HorFimLim"]));
            historyCleaningParams.StatusAtual = Convert.ToString(row["StatusAtual"]);

            return historyCleaningParams;
        }

        public virtual void AddDbCleaningParams(DbCleaningParamsVO cleaningParams)
        {
            // The provider's parameter prefix is put before every placeholder; with "@" the values
            // become @BulkLogged, @DiaVidDoc and so on, matching the names added below without a
            // prefix.
            string strSql = string.Format("INSERT INTO TBPARLIMDOCS (BulkLogged, DiaVidDoc, DirBkpTLog, LimTLog, NomJobTLog, PreserveRejecteds, QtdRegLimLoo, TipLimTLog, TotDiaExc, MsgLog, TemAtrLoo, Version) VALUES ({0}BulkLogged, {0}DiaVidDoc, {0}DirBkpTLog, {0}LimTLog, {0}NomJobTLog, {0}PreserveRejecteds, {0}QtdRegLimLoo, {0}TipLimTLog, {0}TotDiaExc, {0}MsgLog, {0}TemAtrLoo, {0}Version)", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("BulkLogged", cleaningParams.BulkLogged);
            parameters.Add("DiaVidDoc", cleaningParams.DiaVidDoc);
            parameters.Add("DirBkpTLog", cleaningParams.DirBkpTLog);
            parameters.Add("LimTLog", cleaningParams.LimTLog);
            parameters.Add("NomJobTLog", cleaningParams.NomJobTLog);
            parameters.Add("PreserveRejecteds", cleaningParams.PreserveRejecteds);
            parameters.Add("QtdRegLimLoo", cleaningParams.QtdRegLimLoo);
            // Encodes the bool inversely to the read path: true is stored as NULL, false as
            // "PROC".
            parameters.Add("TipLimTLog", cleaningParams.TipLimTLog ? null : "PROC");
            parameters.Add("TotDiaExc", cleaningParams.TotDiaExc);
            // MsgLog and TemAtrLoo are not taken from the value object; every insert writes these
            // fixed values.
            parameters.Add("MsgLog", 1);
            parameters.Add("TemAtrLoo", "00:00:01");
            parameters.Add("Version", cleaningParams.Version);

            // The INSERT returns no scalar; ExecuteScalar is used only to run it, and its result
            // is discarded.
            DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql, parameters);
        }

        public void RemoveDbCleaningParams()
        {
            // Deletes every row, not one configuration, and joins the current transaction if one
            // is open.
            string strSql = string.Format("DELETE FROM TBPARLIMDOCS");
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
        }

        public void AddDbAdjustParams(DbAdjustParamsVO obj)
        {
            // Same prefix and placeholder scheme as the cleaning insert, with a smaller column
            // set.
            string strSql = string.Format("INSERT INTO TBPARMANDB (DirBkpTLog, LimTLog, NomJobTLog, TipLimTLog, Version) VALUES ({0}DirBkpTLog, {0}LimTLog, {0}NomJobTLog, {0}TipLimTLog, {0}Version)", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("DirBkpTLog", obj.DirBkpTLog);
            parameters.Add("LimTLog", obj.LimTLog);
            parameters.Add("NomJobTLog", obj.NomJobTLog);
            // Same inverse encoding as the cleaning parameters: true becomes NULL and false
            // becomes "PROC".
            parameters.Add("TipLimTLog", obj.TipLimTLog ? null : "PROC");
            parameters.Add("Version", obj.Version);

            DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql, parameters);
        }

        private DbIndexHistoryVO FillIndexHistory(DataRow row)
        {
            DbIndexHistoryVO vo = new DbIndexHistoryVO();
            vo.DatabaseName = Convert.ToString(row["Db_name"]);
            vo.ExcecutionDate = Convert.ToDateTime(row["Data"]);
            vo.IndexName = Convert.ToString(row["Idx_name"]);
            vo.TableName = Convert.ToString(row["Tb_name"]);
            // Convert.ToInt32 rounds a fractional fragmentation value to the nearest integer
            // rather than truncating it.
            vo.Fragmentation = Convert.ToInt32(row["Frag"]);          
            return vo;
        }

        private DbStatisticsHistoryVO FillStatsHistory(DataRow row)
        {
            DbStatisticsHistoryVO vo = new DbStatisticsHistoryVO();
            vo.DatabaseName = Convert.ToString(row["Db_name"]);
            // Both dates may be NULL in the history table and map to null instead of throwing.
            vo.ExcecutionDate = row["Data"] is DBNull ? null : (DateTime?)Convert.ToDateTime(row["Data"]);
            vo.StatisticName = Convert.ToString(row["Stat_name"]);
            vo.TableName = Convert.ToString(row["Tb_name"]);
            vo.UpdateDate = row["Last_Upd"] is DBNull ? null : (DateTime?)Convert.ToDateTime(row["Last_Upd"]);
            return vo;
        }

        public DbAdjustParamsVO GetDbAdjustParams()
        {
            string strSql = "SELECT TOP 1 * FROM TBPARMANDB";
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            if (dsResult.Tables[0].Rows.Count == 0) return null;

            return FillDbAdjustParameters(dsResult.Tables[0].Rows[0]);
        }

        protected DbAdjustParamsVO FillDbAdjustParameters(DataRow row)
        {
            var adjustParams = new DbAdjustParamsVO();

            // On non-SQL Server providers only Version is filled; the transaction-log fields keep
            // their defaults.
            if (dbProvider is SQLServerProvider)
            {
                adjustParams.Version = Convert.ToString(row["Version"]);
                adjustParams.DirBkpTLog = Convert.ToString(row["DirBkpTLog"]);
                adjustParams.LimTLog = Convert.ToBoolean(row["LimTLog"]);
                adjustParams.NomJobTLog = Convert.ToString(row["NomJobTLog"]);
                adjustParams.TipLimTLog = row["TipLimTLog"] is DBNull || Convert.ToString(row["TipLimTLog"]) != "PROC" ? true : false;
            }

            // Version is read again outside the provider check so that every provider gets it.
            adjustParams.Version = Convert.ToString(row["Version"]);           

            return adjustParams;
        }

        public List<DbIndexHistoryVO> GetIndexHistory()
        {
            // The adjust version chooses the history table: a numeric value below 1 (for example
            // from the "0.00" fallback when TBPARMANDB has no row) reads TK_IDX_HIST, otherwise
            // TBIDXHIST. If OnlyNumerics returns something that is not an unsigned integer,
            // Convert.ToUInt32 throws.
            string tableName = Convert.ToUInt32(GetAdjustConfigVersion().OnlyNumerics()) < 1 ? "TK_IDX_HIST" : "TBIDXHIST";
            // The table name comes from the two fixed literals above, so concatenation never mixes
            // in caller input; only the newest 1000 rows are returned.
            string strSql = "SELECT TOP 1000 * FROM " + tableName + " ORDER BY DATA DESC";
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            if (dsResult.Tables[0].Rows.Count == 0) return new List<DbIndexHistoryVO>();

            List<DbIndexHistoryVO> histIndex = new List<DbIndexHistoryVO>();
            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                histIndex.Add(FillIndexHistory(row));
            }

            return histIndex;
        }

        private string GetAdjustConfigVersion()
        {
            string strSql = "SELECT VERSION FROM TBPARMANDB";
            // ExecuteScalar yields null when TBPARMANDB has no row; the null-conditional keeps
            // that case from throwing.
            var version = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSql)?.ToString();
            return version == null ? "0.00" : Convert.ToString(version);
        }

        public List<DbStatisticsHistoryVO> GetStatsHistory()
        {
            // Same version rule as GetIndexHistory: below 1 reads TK_STAT_HIST, otherwise
            // TBSTATHIST.
            string tableName = Convert.ToUInt32(GetAdjustConfigVersion().OnlyNumerics()) < 1 ? "TK_STAT_HIST" : "TBSTATHIST";
            string strSql = "SELECT TOP 1000 * FROM " + tableName + " ORDER BY DATA DESC";
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);

            if (dsResult.Tables[0].Rows.Count == 0) return new List<DbStatisticsHistoryVO>();

            List<DbStatisticsHistoryVO> statsIndex = new List<DbStatisticsHistoryVO>();
            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                statsIndex.Add(FillStatsHistory(row));
            }

            return statsIndex;
        }

        public void RemoveDAdjustParams()
        {
            // Clears all adjust configuration rows; the TOP 1 reads expect one row afterwards.
            string strSql = string.Format("DELETE FROM TBPARMANDB");
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql);
        }

        public List<IndexVO> GetAllIndexesWithFragmentation()
        {
            // dm_db_index_physical_stats with NULL for object, index, partition and mode scans
            // every index of the current database. Rows with a NULL index name (heaps) are
            // excluded, and the worst fragmentation comes first.
            string strSql = $@"SELECT idx.name as index_name, obj.name, avg_fragmentation_in_percent
                            FROM sys.dm_db_index_physical_stats (DB_ID(DB_NAME()),NULL, NULL, NULL, NULL) AS a
                            JOIN sys.indexes AS idx ON a.object_id = idx.object_id AND a.index_id = idx.index_id 
                            JOIN sys.objects AS obj ON a.object_id = obj.object_id where idx.name is not null order by avg_fragmentation_in_percent desc;";

            // The same 3600 argument is passed in GetIndexesByTable, the other call that runs this
            // physical-stats scan.
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, null, 3600);
            if (dsResult == null) return null;

            List<IndexVO> indexes = new List<IndexVO>();
            // Every row costs FillIndex a fresh critical-table lookup and a GetColdTableNames
            // query.
            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                indexes.Add(FillIndex(row));
            }

            return indexes;
        }

        private IndexVO FillIndex(DataRow row)
        {
            // The list is rebuilt for every row: the connector's critical tables plus all cold
            // tables. A table in either list marks the index Critical.
            List<string> criticalTables = new List<string>();
            criticalTables = JalvaTec.eForms.Services.Util.MaintenanceHelper.GetConnectorCriticalTables();
            criticalTables.AddRange(GetColdTableNames());

            return new IndexVO()
            {
                Name = row[0].ToString(),
                Table = new TableVO(){ Name = row[1].ToString(), Critical = criticalTables.Where(x => x == row[1].ToString()).Any() },
                Fragmentation = Convert.ToDecimal(row[2])
            };
        }

        public List<IndexVO> GetIndexesByTable(string tableName)
        {
            string strSql = $@"SELECT idx.name as index_name, obj.name, avg_fragmentation_in_percent
                            FROM sys.dm_db_index_physical_stats (DB_ID(DB_NAME()),NULL, NULL, NULL, NULL) AS a
                            JOIN sys.indexes AS idx ON a.object_id = idx.object_id AND a.index_id = idx.index_id 
                            JOIN sys.objects AS obj ON a.object_id = obj.object_id
                            where obj.name = {dbProvider.DBParameterPrefix()}tableName
                            and idx.name is not null
                            order by avg_fragmentation_in_percent desc;";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("tableName", tableName);

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, parameters, 3600);
            if (dsResult == null) return null;

            List<IndexVO> indexes = new List<IndexVO>();
            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                indexes.Add(FillIndex(row));
            }

            return indexes;
        }

        public List<StatisticVO> GetAllStatistics()
        {
            // OBJ.type = 'U' keeps user tables only. Oldest updates sort first, and statistics
            // never updated (NULL date) sort ahead of all dated ones in SQL Server ascending
            // order.
            string strSql = $@"SELECT STS.name, STATS_DATE(STS.object_id, stats_id) AS statistics_update_date, OBJ.NAME tableName
                              FROM sys.stats STS 
                              INNER JOIN SYS.OBJECTS OBJ ON OBJ.object_id = sts.object_id and OBJ.type = 'U'
                              ORDER BY statistics_update_date ASC, tableName";

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
            if (dsResult == null) return null;

            List<StatisticVO> statistics = new List<StatisticVO>();
            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                statistics.Add(FillStatistics(row));
            }

            return statistics;
        }

        public StatisticVO FillStatistics(DataRow row)
        {
            // Same per-row critical list as FillIndex; here columns are read by name, so their
            // order in the SELECT does not matter.
            List<string> criticalTables = new List<string>();
            criticalTables = JalvaTec.eForms.Services.Util.MaintenanceHelper.GetConnectorCriticalTables();
            criticalTables.AddRange(GetColdTableNames());

            return new StatisticVO()
            {
                Name = row["name"].ToString(),
                Table = new TableVO() { Name = row["tableName"].ToString(), Critical = criticalTables.Where(x => x == row["tableName"].ToString()).Any() },
                StatisticDate = !string.IsNullOrWhiteSpace(row["statistics_update_date"].ToString()) ? Convert.ToDateTime(row["statistics_update_date"].ToString()) : DateTime.MinValue
            };
        }

        public List<StatisticVO> GetStatisticsByTable(string tableName)
        {
            string strSql = $@"SELECT STS.name, STATS_DATE(STS.object_id, stats_id) AS statistics_update_date, OBJ.NAME tableName
                            FROM sys.stats STS 
                            INNER JOIN SYS.OBJECTS OBJ ON OBJ.object_id = sts.object_id and OBJ.type = 'U'
                            WHERE OBJ.NAME={dbProvider.DBParameterPrefix()}tableName
                            ORDER BY statistics_update_date ASC, tableName";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("tableName", tableName);

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, parameters);
            if (dsResult == null) return null;

            List<StatisticVO> statistics = new List<StatisticVO>();
            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                statistics.Add(FillStatistics(row));
            }

            return statistics;
        }

        /// <summary>
        /// Every named index of the current database with its table, without the fragmentation
        /// scan (Fragmentation stays 0).
        /// </summary>
        public List<IndexVO> GetAllIndexes()
        {
            // The constant 0 fills the third column that FillIndex reads as fragmentation, so the
            // catalog can be listed without the slow physical-stats scan.
            string strSql = @"SELECT idx.name as index_name, obj.name, 0 as avg_fragmentation_in_percent
                            FROM sys.indexes AS idx
                            JOIN sys.objects AS obj ON idx.object_id = obj.object_id AND obj.type = 'U'
                            where idx.name is not null order by obj.name, idx.name";

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
            if (dsResult == null) return null;

            List<IndexVO> indexes = new List<IndexVO>();
            foreach (DataRow row in dsResult.Tables[0].Rows)
                indexes.Add(FillIndex(row));

            return indexes;
        }

        /// <summary>
        /// The user tables of the current database, marked critical as the index list marks them.
        /// </summary>
        public List<TableVO> GetAllDatabaseUserTables()
        {
            // Built once for the whole list, unlike FillIndex, which rebuilds it for every row.
            List<string> criticalTables = JalvaTec.eForms.Services.Util.MaintenanceHelper.GetConnectorCriticalTables();
            criticalTables.AddRange(GetColdTableNames());

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, "SELECT name FROM sys.tables ORDER BY name");
            if (dsResult == null) return null;

            return dsResult.Tables[0].Rows.Cast<DataRow>()
                .Select(row => new TableVO() { Name = row["name"].ToString(), Critical = criticalTables.Contains(row["name"].ToString()) })
                .ToList();
        }

        public List<string> GetAllDatabaseUserTableNames()
        {
            string strSql = "SELECT name from sys.tables";
            // Runs through the one-argument helper overload rather than the inherited connection
            // and transaction.
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(strSql);
            if (dsResult == null || string.IsNullOrWhiteSpace(dsResult.ToString())) return null;

            List<string> tableNames = new List<string>();
            foreach (DataRow row in dsResult.Tables[0].Rows)
                tableNames.Add(row["name"].ToString());

            return tableNames;
        }

        public List<string> GetColdTableNames()
        {
            // In LIKE an underscore matches any single character, so names ending in any character
            // followed by "cold_idx01" also match. A table with several matching indexes appears
            // more than once, which is harmless for the Contains/Any checks that consume this
            // list.
            string strSql = $@"select tbl.name name from sys.indexes idx join sys.tables tbl on tbl.object_id = idx.object_id WHERE idx.name like '%_cold_idx01'";
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql);
            if (dsResult == null) return null;

            List<string> tableNames = new List<string>();
            foreach (DataRow row in dsResult.Tables[0].Rows)
            {
                tableNames.Add(row["name"].ToString());
            }

            return tableNames;
        }

        public void ExecuteCorrectionCommands(string script)
        {
            // The script is executed exactly as given, as one command text, inside the current
            // transaction if one is open.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, script);
        }
        #endregion
    }
}
