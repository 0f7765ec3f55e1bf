/*
 * Stores each way connection as a TBCONNECTION base row plus a TBWAYCONNECTION row with the same
 * ID, whose XMLDATA column holds the way's table names, flags and fields. It also reads the master
 * and child tables that this XML names, the document status table and the parcel tables. Writes
 * call AddConnection or UpdateConnection first, then EncodeWayFields rebuilds XmlData. Reads
 * return through FillWayConnection and DecodeWayFields. Every statement runs on the shared
 * dbConnection and dbTransaction, so it takes part in whatever transaction the caller has open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Way connections (TBCONNECTION + TBWAYCONNECTION) and the reads of their master/child tables,
    /// in the SQL every provider shares; providers override where their SQL differs.
    /// </summary>
    public abstract partial class AbstractConnectionDAOImpl
    {
        /// <summary>
        /// Reads only the IDs, sorted by connection name, then loads each way in full with one
        /// FindWayConnectionByCode call. The result keeps the name order, and an empty
        /// TBWAYCONNECTION gives an empty list.
        /// </summary>
        public List<WayConnectionVO> FindAllWayConnections()
        {
            string command = "SELECT WAY.ID FROM TBWAYCONNECTION WAY INNER JOIN TBCONNECTION CONN ON WAY.ID = CONN.ID ORDER BY CONN.NAME";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, command);

            var ways = new List<WayConnectionVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
                ways.Add(FindWayConnectionByCode(GetLong(row["ID"])));
            return ways;
        }

        public virtual void InsertWayConnection(WayConnectionVO way)
        {
            // AddConnection has to run first, because the ID it returns becomes the key of the way
            // row inserted below.
            way.id = AddConnection(way);
            // XmlData is rebuilt from the current fields before the insert, so the stored XML and
            // the object match after the call.
            way.XmlData = EncodeWayFields(way);

            string query = string.Format("INSERT INTO TBWAYCONNECTION (ID, XMLDATA) VALUES({0}ID, {0}XMLDATA)", dbProvider.DBParameterPrefix());
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(dbProvider.CreateParameter("ID", way.id, ParameterDirection.Input, DbType.Int64));
            dbParameters.Add(dbProvider.CreateParameter("XMLDATA", way.XmlData, ParameterDirection.Input, DbType.String));
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParameters, false);
        }

        public virtual void UpdateWayConnection(WayConnectionVO way)
        {
            // The ID does not change here, so only the XML of the way row needs rewriting after
            // the base row is updated.
            UpdateConnection(way);
            way.XmlData = EncodeWayFields(way);

            string query = string.Format("UPDATE TBWAYCONNECTION SET XMLDATA = {0}XMLDATA WHERE ID = {0}ID", dbProvider.DBParameterPrefix());
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(dbProvider.CreateParameter("ID", way.id, ParameterDirection.Input, DbType.Int64));
            dbParameters.Add(dbProvider.CreateParameter("XMLDATA", way.XmlData, ParameterDirection.Input, DbType.String));
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParameters, false);
        }

        /// <summary>
        /// Removes the way row and its base connection row; the master and child tables of the way stay.
        /// </summary>
        public void DeleteWayConnection(WayConnectionVO way)
        {
            string query = string.Format("DELETE FROM TBWAYCONNECTION WHERE ID = {0}ID", dbProvider.DBParameterPrefix());
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(dbProvider.CreateParameter("ID", way.id, ParameterDirection.Input, DbType.Int64));
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParameters, false);

            // RemoveConnections takes an array of IDs, so this single ID is wrapped in one.
            RemoveConnections(new int[] { way.id });
        }

        /// <summary>
        /// Way connections linked (TBNDDLINKCOMPONENT) under the link trees of the given jobs.
        /// </summary>
        public int CountWayConnectionsByJobIds(int[] jobIds)
        {
            // A null or empty list returns 0 without a query, so no empty IN () list is ever
            // built.
            if (jobIds == null || jobIds.Length == 0)
                return 0;

            // A link component counts if it is a job's root component (NLC.ID) or sits in the
            // group headed by that root (NLC.GROUPID). It must also be a way connection. For job
            // IDs {3, 7}, both subqueries read "ID IN (3,7)".
            string query = "SELECT COUNT(*) FROM TBNDDLINKCOMPONENT NLC INNER JOIN TBWAYCONNECTION WAY ON WAY.ID = NLC.OUTPUTID " +
                           "WHERE NLC.GROUPID IN (SELECT NDDLINKCOMPONENTID FROM TBNDDJOB WHERE ID IN (" + string.Join(",", jobIds) + ")) " +
                           "OR NLC.ID IN (SELECT NDDLINKCOMPONENTID FROM TBNDDJOB WHERE ID IN (" + string.Join(",", jobIds) + "))";
            // COUNT(*) comes back as an object, and Convert.ToInt32 turns it into the int result.
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query));
        }

        /// <summary>
        /// The distinct values of one field column among the master rows of the last poolerDays days.
        /// </summary>
        public DataSet FindFromMasterTable(string masterTableName, string poolerDays, string fieldName, string assertment)
        {
            int days;
            // A value that does not parse, such as null, "" or "abc", gives 0 days, which keeps
            // only rows created since midnight today.
            if (!int.TryParse(poolerDays, out days))
                days = 0;

            DataBaseParameters dbParameters = new DataBaseParameters();
            // For poolerDays "7", the bound date is today's midnight minus seven days, and every
            // row created from then on is included.
            dbParameters.Add(dbProvider.CreateParameter("CREATEDATE", DateTime.Today.AddDays(-days), ParameterDirection.Input, DbType.DateTime));
            // The column and table names are placed into the SQL text as given, and only the date
            // is bound as a parameter.
            string query = string.Format("SELECT DISTINCT {0} FROM {1} WHERE CREATEDATE >= {2}CREATEDATE ORDER BY {0}",
                fieldName, masterTableName, dbProvider.DBParameterPrefix());
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbParameters);
        }

        /// <summary>
        /// Master rows of the jobs created in the period whose field columns equal the filter values, each joined with its
        /// documents of the child table (MASTERID, LOGDOCID and the sequence and counter columns), as the eMonitor reads them.
        /// </summary>
        public DataSet FindFromMasterTable(WayConnectionVO wayConnection, IDictionary<string, object> filterValues, DateTime creationDateFrom, DateTime creationDateTo, long[] jobIdList)
        {
            string prefix = dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(dbProvider.CreateParameter("DATEFROM", creationDateFrom, ParameterDirection.Input, DbType.DateTime));
            dbParameters.Add(dbProvider.CreateParameter("DATETO", creationDateTo, ParameterDirection.Input, DbType.DateTime));

            var query = new System.Text.StringBuilder();
            // BETWEEN includes both ends, so rows stamped exactly at creationDateTo are returned.
            query.AppendFormat("SELECT * FROM {0} M INNER JOIN {2} C ON C.MASTERID = M.ID WHERE M.CREATEDATE BETWEEN {1}DATEFROM AND {1}DATETO",
                wayConnection.MasterTableName, prefix, wayConnection.ChildTableName);
            // A null or empty job list adds no job condition, so rows of all jobs in the period
            // come back.
            if (jobIdList != null && jobIdList.Length > 0)
                query.AppendFormat(" AND M.JOBID IN ({0})", string.Join(",", jobIdList));

            if (filterValues != null)
            {
                int i = 0;
                // Filters whose value is null or renders as an empty string are skipped, so an
                // empty value means no condition on that column. The key is used as the column
                // name without a table alias.
                foreach (var filter in filterValues.Where(f => f.Value != null && f.Value.ToString() != string.Empty))
                {
                    // The counter only advances for filters that are kept, so the names stay
                    // consecutive. For {A: "x", B: "", C: 5}, the result is A = FILTER0 and C =
                    // FILTER1, with 5 bound as a string.
                    string name = "FILTER" + i++;
                    query.AppendFormat(" AND {0} = {1}{2}", filter.Key, prefix, name);
                    dbParameters.Add(dbProvider.CreateParameter(name, filter.Value, ParameterDirection.Input, DbType.String));
                }
            }
            // Sorting by creation date and then master ID keeps the child rows of one master next
            // to each other.
            query.Append(" ORDER BY M.CREATEDATE, M.ID");

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString(), dbParameters);
        }

        public Dictionary<long, string> GetDocumentKeys(List<long> logDocIds, WayConnectionVO wayConnection)
        {
            var keys = new Dictionary<long, string>();
            if (logDocIds == null || logDocIds.Count == 0)
                return keys;

            // Distinct keeps repeated IDs out of the IN list. IDs with no TBLOGDOCUMENT row simply
            // do not appear in the result.
            string query = "SELECT LOGDOCID, ACCESSKEY FROM TBLOGDOCUMENT WHERE LOGDOCID IN (" + string.Join(",", logDocIds.Distinct()) + ")";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            foreach (DataRow row in ds.Tables[0].Rows)
                keys[GetLong(row["LOGDOCID"])] = JalvaTec.Services.Util.HelperXml.GetCompleteDocumentKey(row);
            return keys;
        }

        public virtual Dictionary<long, List<LogDocumentStatusEnum>> GetMasterTableItemStatus(long itemId, WayConnectionVO wayConnection)
        {
            var prms = new DataBaseParameters();
            prms.Add(dbProvider.CreateParameter("MASTERID", itemId, ParameterDirection.Input, DbType.Int64));
            // DISTINCT makes each (document, kind) pair appear once. Documents of the master that
            // have no status row are left out of the result.
            var sql = "select distinct LOGDOCID, KIND from TBLOGDOCUMENTSTATUS " +
                "where LOGDOCID in (select LOGDOCID from " + wayConnection.ChildTableName + " where MASTERID = " + dbProvider.DBParameterPrefix() + "MASTERID)";
            var data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, prms);

            var outputWayStatus = new Dictionary<long, List<LogDocumentStatusEnum>>();
            foreach (DataRow row in data.Tables[0].Rows)
            {
                long logDocumentId = Convert.ToInt64(row["LOGDOCID"]);
                // KIND is read as a 64-bit value and narrowed to int before the cast to the enum.
                LogDocumentStatusEnum status = (LogDocumentStatusEnum)(int)Convert.ToInt64(row["KIND"]);
                // The first status of a document creates its list. For example, rows (10,1),
                // (10,3), (11,1) give {10: [1, 3], 11: [1]}.
                if (!outputWayStatus.ContainsKey(logDocumentId))
                    outputWayStatus.Add(logDocumentId, new List<LogDocumentStatusEnum>());
                outputWayStatus[logDocumentId].Add(status);
            }
            return outputWayStatus;
        }

        public List<long> FindDocumentIdsFromChildTable(WayConnectionVO wayConn, long masterId)
        {
            var prms = new DataBaseParameters();
            prms.Add(dbProvider.CreateParameter("MASTERID", masterId, ParameterDirection.Input, DbType.Int64));
            // IDs are returned in ascending order, and a master with no child rows gives an empty
            // list.
            string sql = "SELECT LOGDOCID FROM " + wayConn.ChildTableName + " WHERE MASTERID = " + dbProvider.DBParameterPrefix() + "MASTERID ORDER BY LOGDOCID";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, prms);
            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => GetLong(row["LOGDOCID"])).ToList();
        }

        /// <summary>
        /// True while TBWAYDOCUMENTPARCELPENDING still holds parcels of the document.
        /// </summary>
        public bool GetWayDocumentParcelPending(long logDocID)
        {
            var prms = new DataBaseParameters();
            prms.Add(dbProvider.CreateParameter("LOGDOCID", logDocID, ParameterDirection.Input, DbType.Int64));
            string sql = "SELECT COUNT(*) FROM TBWAYDOCUMENTPARCELPENDING WHERE LOGDOCID = " + dbProvider.DBParameterPrefix() + "LOGDOCID";
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, prms)) > 0;
        }

        /// <summary>
        /// The pending parcels against the document's total, as "pending/total".
        /// </summary>
        public string GetWayDocumentParcelPendingStatus(long logDocID)
        {
            string prefix = dbProvider.DBParameterPrefix();
            var prms = new DataBaseParameters();
            prms.Add(dbProvider.CreateParameter("LOGDOCID", logDocID, ParameterDirection.Input, DbType.Int64));
            // The pending count and the total come from two separate queries, each with its own
            // parameter collection.
            object pending = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text,
                "SELECT COUNT(*) FROM TBWAYDOCUMENTPARCELPENDING WHERE LOGDOCID = " + prefix + "LOGDOCID", prms);
            var totalPrms = new DataBaseParameters();
            totalPrms.Add(dbProvider.CreateParameter("LOGDOCID", logDocID, ParameterDirection.Input, DbType.Int64));
            object total = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text,
                "SELECT MAX(BOLPARCELTOT) FROM TBWAYDOCUMENT WHERE LOGDOCID = " + prefix + "LOGDOCID", totalPrms);
            // With 2 pending parcels and a BOLPARCELTOT of 5, the result is "2/5". If there is no
            // TBWAYDOCUMENT row, MAX returns NULL and the result is "2/?".
            return Convert.ToString(pending) + "/" + (total == null || total == DBNull.Value ? "?" : Convert.ToString(total));
        }

        public virtual void RemoveObjectsAuxiliary(string name, string type)
        {
            // The name goes into the DROP statement as it is. The method is virtual, so a provider
            // can replace the statement.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, string.Format("DROP TABLE {0}", name));
        }

        /// <summary>
        /// Fills a way connection from a TBWAYCONNECTION row (ID, XMLDATA), as the export and tool copies read it.
        /// </summary>
        public void FillWayConnection(DataRow row, WayConnectionVO way)
        {
            // GetInt is used because way.id is an int, the same type RemoveConnections takes.
            way.id = GetInt(row["ID"]);
            way.XmlData = Convert.ToString(row["XMLDATA"]);
            // Decoding overwrites the table names, flags and field list with what the stored XML
            // says.
            DecodeWayFields(way.XmlData, way);
        }

        /// <summary>
        /// Reads back what EncodeWayFields writes: table names, flags and one TORRELIOWayFieldVO per &lt;field&gt;, in
        /// document order; assertment and filterType are there only for REPORT fields.
        /// </summary>
        protected void DecodeWayFields(string xmlData, WayConnectionVO way)
        {
            var xml = new System.Xml.XmlDocument();
            // LoadXml throws if XMLDATA is not well-formed XML, so a bad row fails the whole read.
            xml.LoadXml(xmlData);
            System.Xml.XmlElement root = xml.DocumentElement;
            // The table names and pooler days are optional, and a missing element leaves the
            // property null.
            way.MasterTableName = root["mastertablename"]?.InnerText;
            way.ChildTableName = root["childtablename"]?.InnerText;
            // A missing compiled element means false. Convert.ToBoolean accepts only "true" or
            // "false" text in any case, and anything else, such as "1", throws.
            way.Compiled = root["compiled"] != null && Convert.ToBoolean(root["compiled"].InnerText);
            way.eMonitorPoolerDays = root["eMonitorPoolerDays"]?.InnerText;
            // A new list is assigned on each call, so fields from an earlier decode never remain.
            way.WayFields = new List<TORRELIOWayFieldVO>();
            // Only field elements directly under the root's fields element are read, in document
            // order.
            foreach (System.Xml.XmlElement field in root.SelectNodes("fields/field"))
            {
                var wayField = new TORRELIOWayFieldVO();
                // These six child elements are required. If one is missing, the indexer returns
                // null and reading InnerText throws.
                wayField.Order = Convert.ToInt32(field["order"].InnerText);
                wayField.FieldName = field["name"].InnerText;
                wayField.ColumnName = field["columnname"].InnerText;
                wayField.DisplayName = field["displayname"].InnerText;
                wayField.FieldType = (WayFieldType)Convert.ToInt16(field["kind"].InnerText);
                wayField.DataType = (DataTypeEnum)Convert.ToInt16(field["datatype"].InnerText);
                // assertment and filterType are optional, and when they are absent the field keeps
                // its default values.
                if (field["assertment"] != null)
                    wayField.Assertment = field["assertment"].InnerText;
                if (field["filterType"] != null)
                    wayField.FilterType = (FilterTypeEnum)Convert.ToInt32(field["filterType"].InnerText);
                way.WayFields.Add(wayField);
            }
        }
    }
}
