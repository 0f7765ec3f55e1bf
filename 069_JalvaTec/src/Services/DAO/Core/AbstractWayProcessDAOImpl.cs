/*
 * Stores and reads the data used for way processing. Pending TBWAYDOCUMENT rows are loaded first.
 * Each way connection gets its own master and child tables and the SQL text that writes to them,
 * and documents that share a hash code share one master row. MountAllSQLData must run on a
 * WayConnectionVO before FindWayByHashCode, InsertMasterTable or a child insert use its SQL
 * strings. Fields typed PrintSequence or Counter go to the child table and every other field goes
 * to the master table, and this split is the same for the DDL and the DML. Every command runs on
 * the inherited dbConnection and dbTransaction, and a document row moves from STATUS 0 to 1 on
 * completion or to 2 on error.
 */
using System;
using System.Data;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.Way;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Abstract so that a subclass can override the virtual catalog and DDL members. The SQL those
    /// members build uses RDB$ catalog tables, generators and triggers.
    /// </summary>
    public abstract class AbstractWayProcessDAOImpl : AbstractDAOImpl, IWayProcessDAO
    {
        #region IWayProcessDAO Membros

        public void FindWayDocumentsOrderedByWay(List<WayDocumentVO> waysDocuments)
        {
            // Only STATUS 0 rows are read, and the others are skipped. CREATEDATE comes from the
            // joined TBLOGDOCUMENT row, not from the way row. Ordering by WAYID keeps each way's
            // documents next to each other.
            string sql = @"SELECT WAY.ID, WAY.LOGDOCID, WAY.WAYID, WAY.XMLDATA, DOC.DOCUMENTDATE CREATEDATE, DOC.JOBID
                           FROM TBWAYDOCUMENT WAY, TBLOGDOCUMENT DOC
                           WHERE ((STATUS = 0) AND (WAY.LOGDOCID = DOC.LOGDOCID)) ORDER BY WAY.WAYID";
            DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            // Rows are appended to the caller's list and the list is not cleared first, so
            // repeated calls add to what is already there.
            foreach (DataRow row in data.Tables[0].Rows)
            {
                WayDocumentVO wdvo = new WayDocumentVO();

                wdvo.Id = GetLong(row["ID"]);
                wdvo.LogDocId = GetLong(row["LOGDOCID"]);
                wdvo.WayId = GetLong(row["WAYID"]);
                wdvo.XmlData = (string)row["XMLDATA"];
                wdvo.CreateDate = (DateTime)row["CREATEDATE"];
                wdvo.JobId = GetLong(row["JOBID"]);

                waysDocuments.Add(wdvo);
            }
        }

        /// <summary>
        /// The order matters. The master insert text is built first and MountChildTable comes
        /// second. If MountChildTable throws because there is no PrintSequence field, the
        /// connection keeps the master SQL but has no child or hash-code SQL.
        /// </summary>
        public void MountAllSQLData(WayConnectionVO wcvo)
        {
            MountMasterInsertTable(wcvo);
            MountChildTable(wcvo);
            MountSqlFindByHashCode(wcvo);
        }

        private void MountSqlFindByHashCode(WayConnectionVO wcvo)
        {
            // Only the table name and the parameter prefix are filled in here. The hash value
            // itself is bound later by FindWayByHashCode as the HASHCODE parameter.
            string sql = string.Format(
            "SELECT ID FROM {0} WHERE HASHCODE = {1}HASHCODE",
            wcvo.MasterTableName,
            dbProvider.DBParameterPrefix());

            wcvo.SqlFindWayByHashCode = sql;
        }

        private void MountChildTable(WayConnectionVO wcvo)
        {
            // At least one PrintSequence field is required. When it is present, the Counter fields
            // are added to the child statements as well.
            if (wcvo.WayFields.Any(f => f.FieldType == WayFieldType.PrintSequence))
            {
                IEnumerable<TORRELIOWayFieldVO> wayFields = wcvo.WayFields.Where(f => f.FieldType == WayFieldType.PrintSequence || f.FieldType == WayFieldType.Counter);

                StringBuilder insert = new StringBuilder("INSERT INTO ").Append("{0} (MASTERID, LOGDOCID");
                StringBuilder update = new StringBuilder("UPDATE ").Append("{0} SET ");

                bool first = true;

                foreach (TORRELIOWayFieldVO field in wayFields)
                {
                    insert.Append(", ").Append(field.ColumnName.ToUpper());

                    if (first)
                        first = false;
                    else
                        update.Append(", ");

                    // The doubled braces leave a literal {1} in the text. The final string.Format
                    // then replaces it with the parameter prefix, while {0} becomes the child
                    // table name.
                    update.AppendFormat("{0} = {{1}}{0}", field.ColumnName.ToUpper());
                }

                // For example, with child table CH, fields SEQ (PrintSequence) and CNT (Counter),
                // and prefix @, the result is INSERT INTO CH (MASTERID, LOGDOCID, SEQ, CNT) VALUES
                // (@MASTERID, @LOGDOCID, @SEQ, @CNT).
                insert.Append(") VALUES ({1}MASTERID, {1}LOGDOCID");

                foreach (TORRELIOWayFieldVO field in wayFields)
                {
                    insert.Append(", {1}").Append(field.ColumnName.ToUpper());
                }

                insert.Append(")");
                // In the same example, the update becomes UPDATE CH SET SEQ = @SEQ, CNT = @CNT
                // WHERE MASTERID = @MASTERID AND LOGDOCID = @LOGDOCID. The pair of keys identifies
                // one document's row under one master.
                update.Append(" WHERE MASTERID = {1}MASTERID AND LOGDOCID = {1}LOGDOCID");

                wcvo.InsertChildSQLData = string.Format(insert.ToString(), wcvo.ChildTableName, dbProvider.DBParameterPrefix());
                wcvo.UpdateChildSQLData = string.Format(update.ToString(), wcvo.ChildTableName, dbProvider.DBParameterPrefix());
            }
            else
                throw new BusinessException("Não foi encontrado a especificação do campo de sequencia para a conexão de impressão controlada: " + wcvo.name);
        }

        private void MountMasterInsertTable(WayConnectionVO wcvo)
        {
            StringBuilder insert = new StringBuilder("INSERT INTO ").Append(wcvo.MasterTableName);
            insert.Append(" (HASHCODE, CREATEDATE, JOBID");

            // This is the complement of the child filter, so every field lands in exactly one of
            // the two tables.
            IEnumerable<TORRELIOWayFieldVO> wayFields = wcvo.WayFields.Where(f => f.FieldType != WayFieldType.PrintSequence && f.FieldType != WayFieldType.Counter);

            foreach (TORRELIOWayFieldVO field in wayFields)
            {
                // Column names are appended as given here, while the child statements uppercase
                // theirs.
                insert.Append(", ").Append(field.ColumnName);
            }

            // Here {0} is the parameter prefix, because the table name was already appended
            // directly. For example, with master M, field NAME and prefix @, the result is INSERT
            // INTO M (HASHCODE, CREATEDATE, JOBID, NAME) VALUES(@HASHCODE, @CREATEDATE, @JOBID,
            // @NAME).
            insert.Append(") VALUES({0}HASHCODE, {0}CREATEDATE, {0}JOBID");

            foreach (TORRELIOWayFieldVO field in wayFields)
            {
                insert.Append(", {0}").Append(field.ColumnName);
            }

            if (!insert.ToString().EndsWith(")"))
                insert.Append(")");

            wcvo.InsertMasterSQLData = string.Format(insert.ToString(), dbProvider.DBParameterPrefix());
        }

        /// <summary>
        /// Returns the ID of the master row with this hash code, or -1 when the query yields no
        /// value. The connection's SqlFindWayByHashCode must already be set.
        /// </summary>
        public long FindWayByHashCode(int hashcode, WayConnectionVO wcvo)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("HASHCODE", hashcode, ParameterDirection.Input, DbType.Int32));

            object result = DataBaseHelper.ExecuteScalar(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                wcvo.SqlFindWayByHashCode,
                parameters);

            if (result == null)
                return -1;

            return GetLong(result);
        }

        public long InsertMasterTable(int hashcode, WayDocumentVO wdvo, WayDocumentData wdd, WayConnectionVO wcvo)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("HASHCODE", hashcode, ParameterDirection.Input, DbType.Int32));
            // Only the date part of the document's creation date is stored, matching the DATE
            // column type that CreateMasterWayTable creates.
            parameters.Add(dbProvider.CreateParameter("CREATEDATE", wdvo.CreateDate.Date, ParameterDirection.Input, DbType.Date));
            parameters.Add(dbProvider.CreateParameter("JOBID", wdvo.JobId, ParameterDirection.Input, DbType.Int64));

            foreach (TORRELIOWayFieldVO field in wcvo.WayFields)
            {
                // This skips the same fields that MountMasterInsertTable left out of the
                // statement. Parameter names come from the field data's ColumnName.
                if (field.FieldType == WayFieldType.PrintSequence || field.FieldType == WayFieldType.Counter) continue;

                WayInnerData winnerData = wdd.GetWayData(field.FieldName);

                // A field with no data in the document gets no parameter.
                if (winnerData == null)
                    continue;

                IDataParameter parameter = dbProvider.CreateParameter(winnerData.ColumnName, winnerData.Value, ParameterDirection.Input, winnerData.Type);

                parameters.Add(parameter);
            }

            DataBaseHelper.ExecuteNonQuery(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                wcvo.InsertMasterSQLData,
                parameters,
                false);

            // After the insert, the new row's ID is read from the provider on the same connection
            // and transaction. Callers use this ID as MASTERID in the child rows.
            long masterRowId = dbProvider.GetIdentity(wcvo.MasterTableName, dbConnection, dbTransaction);

            return masterRowId;
        }

        public void SetWayInputStatusCompleted(long id)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64));

            // Status 1 marks the row as done, so FindWayDocumentsOrderedByWay (which reads STATUS
            // 0) no longer returns it.
            string sql = @"UPDATE TBWAYDOCUMENT SET STATUS = 1 WHERE ID = {0}ID";
            sql = string.Format(sql, DBProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public void SetErrorStatus(long id, string message)
        {
            string sql = @"UPDATE TBWAYDOCUMENT SET MESSAGEDATA = {0}MESSAGEDATA, STATUS = 2 WHERE ID = {0}ID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters();

            // Messages longer than 300 characters are cut to their first 299 characters, and
            // shorter ones are kept whole. Status 2 also takes the row out of the STATUS 0
            // selection.
            string messageData = message.Length > 300 ? message.Substring(0, 299) : message;

            parameters.Add(dbProvider.CreateParameter("MESSAGEDATA", messageData, ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public bool CheckChildExists(WayChildInsertVO child, WayConnectionVO wcvo)
        {
            // The table name and the prefix stay as {0} and {1} until the final string.Format,
            // after every field condition has been appended.
            StringBuilder sql = new StringBuilder("SELECT COUNT(*) FROM {0} WHERE MASTERID = {1}MASTERID AND LOGDOCID = {1}LOGDOCID ");

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("MASTERID", child.WayRowId, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("LOGDOCID", child.LogDocId, ParameterDirection.Input, DbType.Int64));

            foreach (WayInnerData field in child.Fields)
            {
                // Each field adds one equality condition. For example, a field SEQ adds "AND SEQ =
                // {1}SEQ", which becomes @SEQ with prefix @, so a row is counted only when every
                // given value matches.
                sql.AppendFormat("AND {0} = {{1}}{0} ", field.ColumnName.ToUpper());

                parameters.Add(dbProvider.CreateParameter(field.ColumnName, field.Value, ParameterDirection.Input, field.Type));
            }

            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction,
                                                         CommandType.Text, string.Format(sql.ToString(), wcvo.ChildTableName, dbProvider.DBParameterPrefix()), parameters);

            // A null scalar counts as no match, and any count above zero means the child row
            // exists.
            return result != null && Convert.ToInt32(result) > 0;
        }

        /// <summary>
        /// Returns a command bound to the current connection and transaction. The caller can run it
        /// many times through ExecutePreparedCommand, with a new parameter set each time, usually
        /// with the connection's InsertChildSQLData.
        /// </summary>
        public IDbCommand PrepareInsertChildTable(string sql)
        {
            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public IDbCommand PrepareStatusChange()
        {
            // This is the same update as SetWayInputStatusCompleted, but prepared once. Each
            // execution must supply an ID parameter.
            string sql = string.Format("UPDATE TBWAYDOCUMENT SET STATUS = 1 WHERE ID = {0}ID", dbProvider.DBParameterPrefix());
            return DataBaseHelper.PrepareCommand(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public void ExecutePreparedCommand(IDbCommand command, DataBaseParameters parameters)
        {
            DataBaseHelper.ExecutePreparedCommand(command, parameters);
        }

        public virtual bool FindWayTable(string tableName)
        {
            // Counts the catalog's column rows for the table and keeps only rows whose
            // RDB$VIEW_CONTEXT is null, so a table with at least one column returns true. The name
            // is uppercased to match the uppercase names the CREATE methods use.
            string sql = @"SELECT COUNT(RDB$RELATION_NAME) FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = {0}TABLENAME AND RDB$VIEW_CONTEXT IS NULL";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("TABLENAME", tableName.ToUpper(), ParameterDirection.Input, DbType.String));

            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            return result != null && Convert.ToInt64(result) > 0;
        }

        public bool CheckWayRegisterNumber(string tableName)
        {
            // The table name is put straight into the text because a table name cannot be a
            // parameter. Returns true when the table holds at least one row.
            string sql = @"SELECT COUNT(*) FROM {0}";
            sql = string.Format(sql, tableName.ToUpper());

            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            return result != null && Convert.ToInt32(result) > 0;
        }

        /// <summary>
        /// Builds a table with ID, HASHCODE, JOBID, CREATEDATE and one NOT NULL column per
        /// non-sequence field. It also builds a composite index over those fields plus CREATEDATE.
        /// </summary>
        public virtual void CreateMasterWayTable(WayConnectionVO way)
        {
            StringBuilder index = new StringBuilder(@"CREATE INDEX {0}_GROUPIDX ON {0} (");
            string sequenceStatement = @"CREATE GENERATOR GEN_{0}_ID";
            StringBuilder create = new StringBuilder(@"CREATE TABLE {0} ( ID BIGINT NOT NULL, HASHCODE INTEGER NOT NULL, JOBID BIGINT NOT NULL, CREATEDATE DATE NOT NULL, ");

            bool first = true;

            foreach (TORRELIOWayFieldVO field in way.WayFields)
            {
                // This is the same skip rule as the master insert, so the columns match the
                // parameters InsertMasterTable sends.
                if (field.FieldType == WayFieldType.PrintSequence || field.FieldType == WayFieldType.Counter) continue;

                if (first)
                    first = false;
                else
                {
                    create.Append(",");
                    index.Append(",");
                }

                create.Append(field.ColumnName.ToUpper());
                index.Append(field.ColumnName.ToUpper());

                switch (field.DataType)
                {
                    case DataTypeEnum.Number:
                        create.Append(" BIGINT NOT NULL");
                        break;
                    case DataTypeEnum.Date:
                        create.Append(" DATE NOT NULL");
                        break;
                    case DataTypeEnum.String:
                        create.Append(" VARCHAR(255) NOT NULL");
                        break;
                }
            }

            create.Append(", FOREIGN KEY (JOBID) REFERENCES TBNDDJOB(ID) )");
            // For example, with master WAY_X and fields CLIENT (String) and AMOUNT (Number), the
            // columns are CLIENT VARCHAR(255) NOT NULL and AMOUNT BIGINT NOT NULL, and the index
            // is WAY_X_GROUPIDX on (CLIENT,AMOUNT,CREATEDATE).
            index.Append(",CREATEDATE)");

            string createTable = create.ToString();
            string createIndex = index.ToString();
            string primaryKeyStatement = "ALTER TABLE {0} ADD CONSTRAINT PK_{0} PRIMARY KEY (ID);";
            string hashcodeIndexStatement = "CREATE INDEX {0}_HASHCODEIDX ON {0} (HASHCODE)";
            // The trigger fills ID from the GEN_{name}_ID generator only when an insert leaves ID
            // null. This is how rows from InsertMasterTable get their key.
            string triggerStatement = @"CREATE TRIGGER {0}_BI FOR {0} ACTIVE BEFORE INSERT POSITION 0 AS BEGIN   IF (NEW.ID IS NULL) THEN     NEW.ID = GEN_ID(GEN_{0}_ID,1); END";

            string name = way.MasterTableName.ToUpper();
            string sql = string.Format(sequenceStatement, name);
            // The generator is created before the trigger that refers to it. The table is created
            // before its constraint, its indexes and its trigger.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            sql = string.Format(createTable, name);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            sql = string.Format(primaryKeyStatement, name);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            sql = string.Format(hashcodeIndexStatement, name);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            sql = string.Format(createIndex, name);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            sql = string.Format(triggerStatement, name);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public virtual void CreateChildWayTable(WayConnectionVO way)
        {
            // The table starts with the two key columns, and only PrintSequence and Counter fields
            // are added after them.
            StringBuilder sql = new StringBuilder(@"CREATE TABLE {0} (MASTERID       BIGINT NOT NULL, LOGDOCID       BIGINT NOT NULL, ");

            string constraintRefM = @"ALTER TABLE {0} ADD CONSTRAINT FK_{0}_MASTERID FOREIGN KEY (MASTERID) REFERENCES {1} (ID)";
            string constraintRefL = @"ALTER TABLE {0} ADD CONSTRAINT FK_{0}_LOGDOCID FOREIGN KEY (LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)";

            bool first = true;

            foreach (TORRELIOWayFieldVO field in way.WayFields)
            {
                if (field.FieldType != WayFieldType.PrintSequence && field.FieldType != WayFieldType.Counter) continue;

                if (first)
                    first = false;
                else
                    sql.Append(", ");

                sql.Append(field.ColumnName.ToUpper());

                switch (field.DataType)
                {
                    case DataTypeEnum.Number:
                        sql.Append(" BIGINT NOT NULL");
                        break;
                    case DataTypeEnum.Date:
                        sql.Append(" DATE NOT NULL");
                        break;
                    case DataTypeEnum.String:
                        sql.Append(" VARCHAR(255) NOT NULL");
                        break;
                }
            }

            // When there are no sequence fields, this drops the trailing ", " from the base text
            // so that the table holds just MASTERID and LOGDOCID.
            if (first)
                sql.Length -= 2;

            sql.Append(")");

            string tableName = way.ChildTableName.ToUpper();
            string statement = string.Format(sql.ToString(), tableName);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, statement);

            // The foreign key refers to the master table's ID, so the master table must exist
            // before this method runs.
            statement = string.Format(constraintRefM, tableName, way.MasterTableName.ToUpper());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, statement);

            statement = string.Format(constraintRefL, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, statement);
        }

        /// <summary>
        /// Returns the MASTERID of the first child row for the document, or -1 when it has none.
        /// </summary>
        public long GetMasterIDByLogDocID(WayConnectionVO way, long logDocID)
        {
            string sql = @"SELECT MASTERID FROM {0} WHERE LOGDOCID = {1}LOGDOCID";
            sql = string.Format(sql, way.ChildTableName, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("LOGDOCID", logDocID, ParameterDirection.Input, DbType.Int64));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (ds.Tables[0].Rows.Count > 0)
                return GetLong(ds.Tables[0].Rows[0]["MASTERID"]);
            else
                return -1;
        }
        #endregion
    }
}
