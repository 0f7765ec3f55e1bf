using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Cold DAO: the shared SQL of AbstractColdDAOImpl, with MySQL forms of
    /// the provider-specific reads and writes (pages by LIMIT/OFFSET, ids by LAST_INSERT_ID, the
    /// catalogue of the current schema).
    /// </summary>
    public class MySqlColdDAOImpl : AbstractColdDAOImpl
    {
        /// <summary>
        /// The id the last insert on this connection generated, so it must run right after that insert.
        /// </summary>
        public override long GetJustInsertedEventId(string tableName, long oid)
        {
            return GetLong(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, "SELECT LAST_INSERT_ID()"));
        }

        /// <summary>
        /// Inserts the formatted values as parameters; returns the sizes of the XML and document fields.
        /// </summary>
        public override string Insert(List<EntryItemVO> parameters, string documentTableName, ColdMetadataVO metadata)
        {
            string parameterSize = "";
            string prefix = this.dbProvider.DBParameterPrefix();
            StringBuilder fields = new StringBuilder("(");
            StringBuilder values = new StringBuilder("VALUES(");
            DataBaseParameters dbParameters = new DataBaseParameters();

            int i = 0;
            foreach (EntryItemVO item in parameters)
            {
                this.FormatValueToQuerySintax(item, null, documentTableName, metadata);
                if (i > 0)
                {
                    fields.Append(",");
                    values.Append(",");
                }

                fields.Append(item.FieldName);
                values.Append(prefix + "PARAM_" + i);
                dbParameters.Add(this.dbProvider.CreateParameter("PARAM_" + i, item.QueryValue.Replace("'", ""), ParameterDirection.Input, DbType.String));

                if (item.FieldName == "XML_AUT" || item.FieldName == "XML_NFE" ||
                    item.FieldName == "XML_CTE" || item.FieldName == "DOC_NFE" || item.FieldName == "DOC_CTE")
                {
                    parameterSize += item.FieldName + ": " + item.QueryValue.Length + " caracteres. >> ";
                }
                i++;
            }

            string query = "INSERT INTO " + documentTableName + fields.Append(") ") + values.Append(")");
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, query, dbParameters, false);
            return parameterSize;
        }

        protected override DataSet ExecuteColdSearchQueryGetAllIds(string documentTableName, string whereClause, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort)
        {
            StringBuilder query = new StringBuilder("SELECT OID FROM " + documentTableName);
            if (!String.IsNullOrEmpty(whereClause)) query.Append(" WHERE " + whereClause);

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query.ToString(), dbParameters, this.dbProvider);
        }

        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string visiblefields, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort, List<long> idsToExport)
        {
            string query = string.Format("SELECT {0} FROM {1} WHERE OID IN ({2})",
                string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields, documentTableName, string.Join(",", idsToExport));

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, dbParameters, this.dbProvider);
        }

        /// <summary>
        /// One page of a search; actualPag is 1-based and 0 is taken as 1. A sort without a direction
        /// gets one: the primary key descending, any other column ascending.
        /// </summary>
        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string whereClause, string visiblefields, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
                fieldSort = fieldPrimaryKey == fieldSort ? fieldSort + " DESC" : fieldSort + " ASC";

            if (actualPag == 0)
                actualPag = 1;

            StringBuilder query = new StringBuilder(string.Format("SELECT {0} FROM {1}",
                string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields, documentTableName));

            // The document's latest manifestation event (TPEVENTO 2 to 5), as on the other engines.
            if (manifestationDocumentFilter == ManifestationDocumentFilter.With)
                query.Append(" INNER JOIN (SELECT EVENTID, OID EVENTOID, TPEVENTO MANIFESTACAO FROM " + documentTableName + "_EVT WHERE EVENTID IN (SELECT MAX(EVENTID) EVENTID FROM " + documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)) EVT ON EVENTOID = " + documentTableName + ".OID");

            if (!String.IsNullOrEmpty(whereClause)) query.Append(" WHERE " + whereClause);

            if (manifestationDocumentFilter == ManifestationDocumentFilter.Without)
                query.Append(" AND OID NOT IN (SELECT OID FROM " + documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)");

            query.AppendFormat(" ORDER BY {0} LIMIT {1}max OFFSET {1}min", fieldSort, this.dbProvider.DBParameterPrefix());
            dbParameters.Add("min", sizePag * (actualPag - 1));
            dbParameters.Add("max", sizePag);

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query.ToString(), dbParameters, this.dbProvider);
        }

        public override IDataParameter CreateInsertLogTextParameter(string fieldName)
        {
            return this.dbProvider.CreateParameter(fieldName, null, ParameterDirection.Input, DbType.String);
        }

        /// <summary>
        /// Tables of the current schema only, case-insensitively.
        /// </summary>
        public override bool FindTable(string tableName)
        {
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("TABLENAME", tableName, ParameterDirection.Input, DbType.String));
            string sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE() AND UPPER(TABLE_NAME) = UPPER(" + this.dbProvider.DBParameterPrefix() + "TABLENAME)";
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters)) > 0;
        }

        public override bool ColumnExists(string tableName, string fieldName)
        {
            string prefix = this.dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("TABLENAME", tableName, ParameterDirection.Input, DbType.String));
            dbParameters.Add(this.dbProvider.CreateParameter("FIELDNAME", fieldName, ParameterDirection.Input, DbType.String));
            string sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE()" +
                         " AND UPPER(TABLE_NAME) = UPPER(" + prefix + "TABLENAME) AND UPPER(COLUMN_NAME) = UPPER(" + prefix + "FIELDNAME)";
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sql, dbParameters)) > 0;
        }

        /// <summary>
        /// Takes the SQL Server type, which MariaDB reads for the types the callers pass (VARCHAR(n), INT...).
        /// </summary>
        public override void AddColumn(string tableName, string columnName, string sqlDataType, string oraDataType, string ifxDataType)
        {
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, "ALTER TABLE " + tableName + " ADD " + columnName + " " + sqlDataType);
        }
    }
}
