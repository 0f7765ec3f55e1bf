/*
 * Creates and checks the Informix tables that hold a way connection's records: a master table with
 * fixed ID, HASHCODE, JOBID and CREATEDATE columns plus one column per ordinary field, and a child
 * table linked to it with one column per print-sequence or counter field. Each DDL statement runs
 * separately on the DAO's connection and transaction, the table first, then its keys, index and
 * row lock mode. The child's foreign key needs the master table to exist already.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.DAO.Core;
using System;
using System.Data;
using System.Text;
namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxWayProcessDAOImpl : AbstractWayProcessDAOImpl
    {
        /// <summary>
        /// Looks the name up in systables in upper and lower case, doubling single quotes because
        /// the name sits inside a literal; "Orders" checks 'ORDERS' and 'orders', so a mixed-case
        /// stored name is not found. Returns true when the scalar is not null.
        /// </summary>
        public override bool FindWayTable(string tableName)
        {
            string query = @"select tabname from systables where tabname = '{0}' or tabname = '{1}'";
            query = string.Format(query, tableName.ToUpper().Replace("'", "''"), tableName.ToLower().Replace("'", "''"));
            var result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query);
            return result != null;
        }
        public override void CreateMasterWayTable(WayConnectionVO way)
        {
            System.Text.StringBuilder create_sql = new System.Text.StringBuilder("CREATE TABLE {0} ( " +
                "ID SERIAL8 NOT NULL, " +
                "HASHCODE INTEGER NOT NULL, " +
                "JOBID INT8 NOT NULL, " +
                "CREATEDATE DATETIME YEAR TO SECOND NOT NULL, "
            );

            string pk_sql = "ALTER TABLE {0} ADD CONSTRAINT PRIMARY KEY (ID) CONSTRAINT PK_{0}";
            string index_sql = "CREATE INDEX {0}_HASHCODEIDX ON {0} (HASHCODE)";
            string lockMode_sql = @"alter table {0} modify lock mode (ROW);";
            // The fixed column list already ends with ", ", so the first field goes in without a
            // comma and each later one with one. Example: fields A (String) and B (Number) give
            // "...NOT NULL, A VARCHAR(255) NOT NULL,B INT8 NOT NULL, FOREIGN KEY (JOBID) ...".
            bool first = true;
            foreach (TORRELIOWayFieldVO field in way.WayFields)
            {
                // Print-sequence and counter fields are left to the child table.
                if (field.FieldType != WayFieldType.PrintSequence && field.FieldType != WayFieldType.Counter)
                {
                    if (first) first = false; else { create_sql.Append(","); }
                    create_sql.Append(field.ColumnName.ToUpper());
                    switch (field.DataType)
                    {
                        case DataTypeEnum.Number: create_sql.Append(" INT8 NOT NULL"); break;
                        case DataTypeEnum.Date: create_sql.Append(" DATETIME YEAR TO SECOND NOT NULL"); break;
                        case DataTypeEnum.String: create_sql.Append(" VARCHAR(255) NOT NULL"); break;
                    }
                }
            }

            create_sql.Append(", FOREIGN KEY (JOBID) REFERENCES TBNDDJOB(ID))");
            string cmd = create_sql.ToString();
            string tableName = way.MasterTableName.ToUpper();
            // The uppercased table name fills every {0} in the statement; field column names are
            // uppercased and inserted directly.
            string cmd_text = string.Format(cmd, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd_text);
            // The primary key, hash-code index and row-level lock mode are applied as separate
            // statements after the table exists, named PK_<table> and <table>_HASHCODEIDX.
            cmd_text = string.Format(pk_sql, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd_text);
            cmd_text = string.Format(index_sql, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd_text);
            cmd_text = string.Format(lockMode_sql, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd_text);
        }

        /// <summary>
        /// Builds the child table from the print-sequence and counter fields only, the reverse of
        /// the filter in CreateMasterWayTable.
        /// </summary>
        public override void CreateChildWayTable(WayConnectionVO way)
        {
            System.Text.StringBuilder create_sql = new System.Text.StringBuilder("CREATE TABLE {0} (" +
                "MASTERID       INT8 NOT NULL, " +
                "LOGDOCID       INT8 NOT NULL, ");
            string constraintMasterId_sql = @"ALTER TABLE {0} ADD CONSTRAINT FOREIGN KEY (MASTERID) REFERENCES {1} (ID) CONSTRAINT FK_{0}_MASTERID";
            string constraintLogDocId_sql = @"ALTER TABLE {0} ADD CONSTRAINT FOREIGN KEY (LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID) CONSTRAINT FK_{0}_LOGDOCID ";
            string lockMode_sql = @"alter table {0} modify lock mode (ROW);";

            bool first = true;
            foreach (TORRELIOWayFieldVO field in way.WayFields)
            {
                if (field.FieldType != WayFieldType.PrintSequence && field.FieldType != WayFieldType.Counter) { continue; }

                if (first) first = false; else create_sql.Append(", ");
                create_sql.Append(field.ColumnName.ToUpper());
                switch (field.DataType)
                {
                    case DataTypeEnum.Number: create_sql.Append(" INT8 NOT NULL"); break;
                    case DataTypeEnum.Date: create_sql.Append(" DATETIME YEAR TO SECOND NOT NULL"); break;
                    case DataTypeEnum.String: create_sql.Append(" VARCHAR(255) NOT NULL"); break;
                }
            }
            // With no such fields, the two characters cut are the ", " after LOGDOCID, so the list
            // ends at "LOGDOCID INT8 NOT NULL)".
            if (first) create_sql.Length -= 2;
            create_sql.Append(")");

            string tableName = way.ChildTableName.ToUpper();

            string cmd_text = string.Format(create_sql.ToString(), tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd_text);

            // The master name is uppercased as CreateMasterWayTable does for its table, so the
            // reference points at that table; the constraints are named FK_<table>_MASTERID and
            // FK_<table>_LOGDOCID.
            cmd_text = string.Format(constraintMasterId_sql, tableName, way.MasterTableName.ToUpper());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd_text);

            cmd_text = string.Format(constraintLogDocId_sql, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd_text);

            cmd_text = string.Format(lockMode_sql, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd_text);
        }
    }
}
