/*
 * Checks for and creates the Oracle tables that hold a way's grouped data. The master table has
 * ID, HASHCODE, JOBID, CREATEDATE and one NOT NULL column per ordinary way field. The child table
 * holds the PrintSequence and Counter fields and links each row to a master row and a log
 * document. FindWayTable reports whether an object with a given name exists. CreateMasterWayTable
 * has to run before CreateChildWayTable, because the child's foreign key references the master's
 * ID.
 */
using System;
using System.Data;
using System.Text;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleWayProcessDAOImpl : AbstractWayProcessDAOImpl
    {
        /// <summary>
        /// Looks the name up in USER_OBJECTS, uppercased to match how Oracle stores unquoted names,
        /// with quotes doubled for the literal. An object of any type in the current schema counts,
        /// and a null scalar, meaning no row, gives false.
        /// </summary>
        public override bool FindWayTable(string tableName)
        {
            string sql = "SELECT OBJECT_NAME FROM USER_OBJECTS WHERE OBJECT_NAME = '{0}'";
            sql = string.Format(sql, tableName.ToUpper().Replace("'", "''"));

            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            return result != null;
        }

        /// <summary>
        /// Criando a tabela master da via na base de dados
        /// </summary>
        /// <param name="way"></param>
        public override void CreateMasterWayTable(WayConnectionVO way)
        {
            // The index and table texts keep {0} until the table name is formatted in further
            // down.
            StringBuilder indexCmd = new StringBuilder("CREATE INDEX {0}_GROUPIDX ON {0} (");
            // This sequence supplies ID values through the trigger created last.
            string seqCmd = "CREATE SEQUENCE {0}_SEQ MINVALUE 1 MAXVALUE 999999999999999999999999999 INCREMENT BY 1 START WITH 21 CACHE 20 NOORDER  NOCYCLE";

            StringBuilder SQLCreateWayTable = new StringBuilder("CREATE TABLE {0} ( ID NUMBER(20,0) NOT NULL, HASHCODE NUMBER(10,0) NOT NULL, JOBID NUMBER(20,0) NOT NULL, CREATEDATE DATE NOT NULL, ");

            bool isFirstLoop = true;
            // PrintSequence and Counter fields belong to the child table. Every other field becomes a
            // NOT NULL master column and also joins the group index, which ends with CREATEDATE.
            // At least one such field is expected, since both lists join their parts with commas
            // that assume a preceding column.
            foreach (TORRELIOWayFieldVO field in way.WayFields)
            {
                if (field.FieldType == WayFieldType.PrintSequence || field.FieldType == WayFieldType.Counter)
                    continue;

                // Commas go only between columns, since the table prefix already ends with ", "
                // and the index prefix with "(". Fields Branch (String) and Region (Number) yield
                // BRANCH VARCHAR2(255) NOT NULL,REGION NUMBER(20,0) NOT NULL and an index on
                // (BRANCH,REGION,CREATEDATE).
                if (isFirstLoop)
                    isFirstLoop = false;
                else
                {
                    SQLCreateWayTable.Append(",");
                    indexCmd.Append(",");
                }

                SQLCreateWayTable.Append(field.ColumnName.ToUpper());
                indexCmd.Append(field.ColumnName.ToUpper());

                switch (field.DataType)
                {
                    case DataTypeEnum.Number:
                        SQLCreateWayTable.Append(" NUMBER(20,0) NOT NULL");
                        break;
                    case DataTypeEnum.Date:
                        SQLCreateWayTable.Append(" DATE NOT NULL");
                        break;
                    case DataTypeEnum.String:
                        SQLCreateWayTable.Append(" VARCHAR2(255) NOT NULL");
                        break;
                    // Any other data type appends no type after the column name.
                    default:
                        break;
                }
            }

            // JOBID has to match an ID in TBNDDJOB.
            SQLCreateWayTable.Append(", FOREIGN KEY (JOBID) REFERENCES TBNDDJOB(ID) ENABLE)");
            indexCmd.Append(",CREATEDATE)");
            string createGroupIndex = indexCmd.ToString();
            string createCmd = SQLCreateWayTable.ToString();
            string constraint = "ALTER TABLE {0} ADD CONSTRAINT PK_{0} PRIMARY KEY (ID)";
            string hashCodeIndexCmd = "CREATE INDEX {0}_HASHCODEIDX ON {0} (HASHCODE)";
            // The trigger fills ID from {0}_SEQ only when an insert leaves ID null.
            string triggerCmd = "CREATE TRIGGER {0}_BI BEFORE INSERT ON {0} FOR EACH ROW WHEN (new.ID IS NULL) BEGIN SELECT {0}_SEQ.NEXTVAL INTO :new.ID FROM dual; END;";
            string triggerCmd2 = "ALTER TRIGGER {0}_BI ENABLE";

            string tableName = way.MasterTableName.ToUpper();

            // The sequence exists before the trigger that reads it, and the table exists before
            // its key, indexes and trigger. Oracle commits each DDL statement on its own, so a
            // failure partway leaves the earlier objects in place despite dbTransaction.
            string cmd = string.Format(seqCmd, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd);

            cmd = string.Format(createCmd, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd);

            cmd = string.Format(constraint, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd);

            cmd = string.Format(hashCodeIndexCmd, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd);

            cmd = string.Format(createGroupIndex, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd);

            cmd = string.Format(triggerCmd, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd);

            cmd = string.Format(triggerCmd2, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd);
        }

        /// <summary>
        /// Criando a tabela filha da via na base de dados
        /// </summary>
        /// <param name="way"></param>
        public override void CreateChildWayTable(WayConnectionVO way)
        {
            //Tabela
            StringBuilder SQLCreateWayTable = new StringBuilder("CREATE TABLE {0} (MASTERID       NUMBER(20,0) NOT NULL, LOGDOCID       NUMBER(20,0) NOT NULL, ");
            // {1} is the master table name, so the master table must already exist when this runs.
            string linkMasterConstraint = "ALTER TABLE {0} ADD CONSTRAINT FK_{0}_MASTERID FOREIGN KEY (MASTERID) REFERENCES {1} (ID)";
            string linkLogDocConstraint = "ALTER TABLE {0} ADD CONSTRAINT FK_{0}_LOGDOCID FOREIGN KEY (LOGDOCID) REFERENCES TBLOGDOCUMENT (LOGDOCID)";
            
            bool isFirstLoop = true;
            // Takes only the PrintSequence and Counter fields that the master table skipped. Each row
            // links a master row to a log document.
            foreach (TORRELIOWayFieldVO field in way.WayFields)
            {
                if (field.FieldType != WayFieldType.PrintSequence && field.FieldType != WayFieldType.Counter)
                    continue;

                if (isFirstLoop)
                    isFirstLoop = false;
                else
                    SQLCreateWayTable.Append(", ");

                SQLCreateWayTable.Append(field.ColumnName.ToUpper());
                switch (field.DataType)
                {
                    case DataTypeEnum.Number:
                        SQLCreateWayTable.Append(" NUMBER(20,0) NOT NULL");
                        break;
                    case DataTypeEnum.Date:
                        SQLCreateWayTable.Append(" DATE NOT NULL");
                        break;
                    case DataTypeEnum.String:
                        SQLCreateWayTable.Append(" VARCHAR2(255) NOT NULL");
                        break;
                    default:
                        break;
                }
            }

            // With no qualifying fields the loop appends nothing, so the prefix's trailing ", " is
            // cut off and MASTERID and LOGDOCID remain the only columns.
            if (isFirstLoop)
                SQLCreateWayTable.Length -= 2;

            SQLCreateWayTable.Append(")");

            //Criando a tabela no Servidor
            string tableName = way.ChildTableName.ToUpper();
            string cmd = String.Format(SQLCreateWayTable.ToString(), tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd);

            // Constraint
            // Foreign Keys - MASTERID E LOGDOCID
            cmd = String.Format(linkMasterConstraint, tableName, way.MasterTableName.ToUpper());
            // The foreign keys are added with ALTER TABLE only after the child table has been
            // created.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd);

            // Each child row then has to point at an existing TBLOGDOCUMENT row.
            cmd = String.Format(linkLogDocConstraint, tableName);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmd);
        }
    }
}
