/*
 * Builds and checks the per-way storage tables on SQL Server. CreateMasterWayTable makes the
 * master table from every way field that is neither PrintSequence nor Counter, plus fixed ID,
 * hash, job and date columns, a primary key and two indexes. CreateChildWayTable puts the
 * PrintSequence and Counter fields in a child table linked by foreign keys to the master's ID and
 * to TBLOGDOCUMENT. Because of that foreign key, the master table must be created first. All
 * statements run on the DAO's current connection and transaction, with names upper-cased and
 * bracket-quoted.
 */
using System;
using System.Text;

using JalvaTec.Core.DAL;

using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.SqlServer
{
    public class SQLWayProcessDAOImpl : AbstractWayProcessDAOImpl
    {
        /// <summary>
        /// object_id gives NULL for a missing table, so the batch returns no result set and
        /// ExecuteScalar yields null, which gives false. For an existing table COUNT(*) returns a
        /// number, even 0, so the result is true.
        /// </summary>
        public override bool FindWayTable(string tableName)
        {
            //Para cada banco tem que criar uma QUERY de verificacao
            string sql = " if object_id('{0}') is not null\r\n" +
                            "                            begin\r\n" +
                                "                                select COUNT(*) from {1}\r\n" +
                            "                            end";
            string quotedName = QuoteIdentifier(tableName.ToUpper());
            // The first slot sits inside a string literal, so single quotes are doubled. A name
            // O'K becomes [O'K] in the FROM clause and '[O''K]' for object_id.
            sql = string.Format(sql, quotedName.Replace("'", "''"), quotedName);
            var result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
            return result != null;
        }

        public override void CreateMasterWayTable(WayConnectionVO way)
        {

            string tableName = way.MasterTableName.ToUpper();

            string quotedTable = QuoteIdentifier(tableName);

            // The group index covers the master's field columns in the same order as the table,
            // followed by CREATEDATE.
            StringBuilder sqlIdx = new StringBuilder("CREATE INDEX " + QuoteIdentifier(tableName + "_GROUPIDX") + " ON " + quotedTable + " (");

            StringBuilder sql = new StringBuilder("CREATE TABLE " + quotedTable + " ( ID BIGINT IDENTITY NOT NULL, HASHCODE INT NOT NULL, JOBID BIGINT NOT NULL, CREATEDATE DATETIME NOT NULL, ");

            bool first = true;

            foreach (TORRELIOWayFieldVO field in way.WayFields)
            {
                // PrintSequence and Counter fields belong to the child table and are skipped here.
                if (field.FieldType != WayFieldType.PrintSequence && field.FieldType != WayFieldType.Counter)
                {

                    // A comma goes before every field except the first, in both the table's column
                    // list and the index's column list.
                    if (first)
                        first = false;
                    else
                    {
                        sql.Append(",");
                        sqlIdx.Append(",");
                    }

                    sql.Append(QuoteIdentifier(field.ColumnName.ToUpper()));
                    sqlIdx.Append(QuoteIdentifier(field.ColumnName.ToUpper()));


                    // Every field column is NOT NULL, so each insert must supply a value for every
                    // way field.
                    switch (field.DataType)
                    {
                        case DataTypeEnum.Number:
                            sql.Append(" BIGINT NOT NULL");
                            break;
                        case DataTypeEnum.Date:
                            sql.Append(" DATETIME NOT NULL");
                            break;
                        case DataTypeEnum.String:
                            sql.Append(" VARCHAR(255) NOT NULL");
                            break;
                    }
                }


            }

            // Ties each master row to an existing row in TBNDDJOB.
            sql.Append(", FOREIGN KEY (JOBID) REFERENCES TBNDDJOB(ID) )");
            sqlIdx.Append(",CREATEDATE)");

            string inQuery = sqlIdx.ToString();

            string sql2 = sql.ToString();

            // The primary key and both indexes are separate statements run after CREATE TABLE,
            // because each needs the table to exist.
            string pkQuery = "ALTER TABLE " + quotedTable + " ADD CONSTRAINT " + QuoteIdentifier("PK_" + tableName) + " PRIMARY KEY (ID);";

            string ixQuery = "CREATE INDEX " + QuoteIdentifier(tableName + "_HASHCODEIDX") + " ON " + quotedTable + " (HASHCODE)";

            sql = new StringBuilder(sql2);

            // The statements run in this order: table, primary key, HASHCODE index, then the group
            // index.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql.ToString());

            sql = new StringBuilder(pkQuery);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql.ToString());

            sql = new StringBuilder(ixQuery);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql.ToString());

            sql = new StringBuilder(inQuery);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql.ToString());



        }

        public override void CreateChildWayTable(WayConnectionVO way)
        {
            string tableName = way.ChildTableName.ToUpper();
            // MASTERID and LOGDOCID come first, and the trailing comma and space separate them
            // from the first sequence field.
            StringBuilder sql = new StringBuilder("CREATE TABLE " + QuoteIdentifier(tableName) + " (MASTERID       BIGINT NOT NULL, LOGDOCID       BIGINT NOT NULL, ");
            string query1 = "ALTER TABLE {0} ADD CONSTRAINT {1} FOREIGN KEY (MASTERID) REFERENCES {2} (ID)";
            string query2 = "ALTER TABLE {0} ADD CONSTRAINT {1} FOREIGN KEY (LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)";
            bool first = true;

            foreach (TORRELIOWayFieldVO field in way.WayFields)
            {
                if (field.FieldType == WayFieldType.PrintSequence || field.FieldType == WayFieldType.Counter)
                {
                    if (first)
                        first = false;
                    else
                        sql.Append(", ");

                    sql.Append(QuoteIdentifier(field.ColumnName.ToUpper()));


                    switch (field.DataType)
                    {
                        case DataTypeEnum.Number:
                            sql.Append(" BIGINT NOT NULL");
                            break;
                        case DataTypeEnum.Date:
                            sql.Append(" DATETIME NOT NULL");
                            break;
                        case DataTypeEnum.String:
                            sql.Append(" VARCHAR(255) NOT NULL");
                            break;
                    }
                }
            }

            // If no PrintSequence or Counter field was found, first is still true and the trailing
            // ", " from the opening text is cut off. That leaves only the MASTERID and LOGDOCID
            // columns.
            if (first)
                sql.Length -= 2;

            sql.Append(")");

            string sqltemp = sql.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sqltemp);
            // The foreign key names the master table, which must already exist for SQL Server to
            // accept it.
            query1 = string.Format(query1, QuoteIdentifier(tableName), QuoteIdentifier("FK_" + tableName + "_MASTERID"), QuoteIdentifier(way.MasterTableName.ToUpper()));
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, query1);
            query2 = string.Format(query2, QuoteIdentifier(tableName), QuoteIdentifier("FK_" + tableName + "_LOGDOCID"));
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, query2);
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any ], so A]B becomes [A]]B].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
